/*
 * Registers a SpaceClaim add-in whose ribbon commands, option page and selection helpers all
 * depend on one saved setting, checkBoxActiveDataBase. Connect runs first: when that setting is on
 * and no database path is stored, it asks for a .db file and saves the choice. Initialize then
 * initializes one of two command-capsule arrays according to the same flag, hooks the context
 * menu, adds an options page and adds two selection handlers for sheet-metal bends and forms.
 * GetCustomUI reads the flag again to return the matching ribbon XML resource, so the commands
 * that get initialized and the ribbon layout are chosen by the same switch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Unsupported;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Implements the host's AddIn base. The host loads it through Connect, Initialize, Disconnect
    /// and GetCustomUI. It keeps no per-document state: every choice between the normal and
    /// database setups is made by reading Properties.Settings.Default.checkBoxActiveDataBase at
    /// each call, so a change to that setting between calls can select a different array and
    /// ribbon.
    /// </summary>
    public class SheetWorks_v25r1 : AddIn
	{

		/// <summary>
		/// Commands initialized when the database option is off. The plain CommandCapsule entries
		/// pair an id with display text from resources and make up the tabs, groups and labels. The
		/// typed capsules that follow each implement a command. Against capsulesDataBase this list
		/// also holds AutoTab and DxfQty, and lacks shortbend_assemblyCapsule,
		/// MaterialOptionsCapsule and VautoCapsule. Some ids share a text: groupBoxTenon uses
		/// TenonGroupText, HoleTenon uses checkBoxOptionPercageMortaiseText. MaterialTab1 and
		/// EpaisseurTab take literal strings rather than resources.
		/// </summary>
		private readonly CommandCapsule[] capsules = new CommandCapsule[] {
    new CommandCapsule("SheetWorks_v25r1.RibbonTab", Properties.Resources.RibbonTabText),
    new CommandCapsule("SheetWorks_v25r1.PartGroup", Properties.Resources.PartGroupText),
    new CommandCapsule("SheetWorks_v25r1.TenonGroup", Properties.Resources.TenonGroupText),
    new CommandCapsule("SheetWorks_v25r1.SelectGroup", Properties.Resources.SelectGroupText),
    new CommandCapsule("SheetWorks_v25r1.ChiffrageGroup", Properties.Resources.ChiffrageGroupText),
    new CommandCapsule("SheetWorks_v25r1.LayerTab", Properties.Resources.LayerTabText),
    new CommandCapsule("SheetWorks_v25r1.ConvertTab", Properties.Resources.ConvertTabText),
    new CommandCapsule("SheetWorks_v25r1.SaveTab", Properties.Resources.SaveTabText),
    new CommandCapsule("SheetWorks_v25r1.BomTab", Properties.Resources.BomTab),
    new CommandCapsule("SheetWorks_v25r1.DrawingTab", Properties.Resources.DrawingTab),
    new CommandCapsule("SheetWorks_v25r1.DiversTab", Properties.Resources.DiversTabText),
    new CommandCapsule("SheetWorks_v25r1.InfosTab", Properties.Resources.InfosTabText),
    new CommandCapsule("SheetWorks_v25r1.groupBox1", Properties.Resources.groupBox1Text),
    new CommandCapsule("SheetWorks_v25r1.radioButton1", Properties.Resources.radioButton1Text),
    new CommandCapsule("SheetWorks_v25r1.radioButton2", Properties.Resources.radioButton2Text),
    new CommandCapsule("SheetWorks_v25r1.checkBox1", Properties.Resources.checkBox1Text),
    new CommandCapsule("SheetWorks_v25r1.radioButton4", Properties.Resources.radioButton4Text),
    new CommandCapsule("SheetWorks_v25r1.checkBoxNotes", Properties.Resources.checkBoxNotesText),
    new CommandCapsule("SheetWorks_v25r1.checkBox2", Properties.Resources.checkBox2Text),
    new CommandCapsule("SheetWorks_v25r1.label1", Properties.Resources.label1Text),
    new CommandCapsule("SheetWorks_v25r1.label2", Properties.Resources.label2Text),
    new CommandCapsule("SheetWorks_v25r1.label4", Properties.Resources.label4Text),
    new CommandCapsule("SheetWorks_v25r1.CBfolder_add_assembly_name", Properties.Resources.CBfolder_add_assembly_nameText),
    new CommandCapsule("SheetWorks_v25r1.groupBox3", Properties.Resources.groupBox3Text),
    new CommandCapsule("SheetWorks_v25r1.CBfolder_name_asm", Properties.Resources.CBfolder_name_asmText),
    new CommandCapsule("SheetWorks_v25r1.radioButton6", Properties.Resources.radioButton6Text),
    new CommandCapsule("SheetWorks_v25r1.groupBox4", Properties.Resources.groupBoxOpenStepFolderText),
    new CommandCapsule("SheetWorks_v25r1.groupBox5", Properties.Resources.groupBox5Text),
    new CommandCapsule("SheetWorks_v25r1.groupBox6", Properties.Resources.groupBox6Text),
    new CommandCapsule("SheetWorks_v25r1.groupBox7", Properties.Resources.groupBox7Text),
    new CommandCapsule("SheetWorks_v25r1.groupBoxTenon", Properties.Resources.TenonGroupText),
    new CommandCapsule("SheetWorks_v25r1.checkBoxOptionPercageMortaise", Properties.Resources.checkBoxOptionPercageMortaiseText),
    new CommandCapsule("SheetWorks_v25r1.CB_analyse_qty", Properties.Resources.CB_analyse_qtyText),
    new CommandCapsule("SheetWorks_v25r1.CB_qty_name", Properties.Resources.CB_qty_nameText),
    new CommandCapsule("SheetWorks_v25r1.CB_tube_qty", Properties.Resources.CB_tube_qtyText),
    new CommandCapsule("SheetWorks_v25r1.CB_close_deplie", Properties.Resources.CB_close_deplieText),
    new CommandCapsule("SheetWorks_v25r1.checkBoxNomAsm", Properties.Resources.checkBoxNomAsmText),
    new CommandCapsule("SheetWorks_v25r1.radioButton3", Properties.Resources.radioButton3Text),
    new CommandCapsule("SheetWorks_v25r1.CB_calque_deplie", Properties.Resources.checkBox_color_cutText),
    new CommandCapsule("SheetWorks_v25r1.CheckB_marquage", Properties.Resources.CheckB_marquageText),
    new CommandCapsule("SheetWorks_v25r1.TenonGroupGap", Properties.Resources.TenonGroupGapText),
    new CommandCapsule("SheetWorks_v25r1.TenonJeuLargeur", Properties.Resources.TenonJeuLargeurText),
    new CommandCapsule("SheetWorks_v25r1.TenonJeuLongueur", Properties.Resources.TenonJeuLongueurText),
    new CommandCapsule("SheetWorks_v25r1.TenonJeuHauteur", Properties.Resources.TenonJeuHauteurText),
    new CommandCapsule("SheetWorks_v25r1.TenonLongueur", Properties.Resources.TenonLongueurText),
    new CommandCapsule("SheetWorks_v25r1.TenonQty", Properties.Resources.TenonQtyText),
    new CommandCapsule("SheetWorks_v25r1.CalqueColorText", Properties.Resources.CalqueColorText),
    new CommandCapsule("SheetWorks_v25r1.MarquageColorText", Properties.Resources.MarquageColorText),
    new CommandCapsule("SheetWorks_v25r1.MarquageOptionsText", Properties.Resources.MarquageOptionsText),
    new CommandCapsule("SheetWorks_v25r1.CircularCornerDiameterText", Properties.Resources.CircularCornerDiameterText),
    new CommandCapsule("SheetWorks_v25r1.OpenTab", Properties.Resources.OpenSTEPtabText),
    new CommandCapsule("SheetWorks_v25r1.AutoTab", Properties.Resources.AutotabText),
    new CommandCapsule("SheetWorks_v25r1.GravureGroup", Properties.Resources.GravureText),
    new CommandCapsule("SheetWorks_v25r1.InfoTab", Properties.Resources.InfoTabText),
    new CommandCapsule("SheetWorks_v25r1.Dxf", Properties.Resources.DxfText),
    new CommandCapsule("SheetWorks_v25r1.DxfQty", Properties.Resources.DxfQtyTab),
    new CommandCapsule("SheetWorks_v25r1.Assembly", Properties.Resources.AssemblyText),
    new CommandCapsule("SheetWorks_v25r1.Layer", Properties.Resources.LayerText),
    new CommandCapsule("SheetWorks_v25r1.Unfold", Properties.Resources.UnfoldTabText),
    new CommandCapsule("SheetWorks_v25r1.Classification", Properties.Resources.ClassificationText),
    new CommandCapsule("SheetWorks_v25r1.Part", Properties.Resources.PartText),
    new CommandCapsule("SheetWorks_v25r1.Break", Properties.Resources.BreakText),
    new CommandCapsule("SheetWorks_v25r1.Qty", Properties.Resources.QtyText),
    new CommandCapsule("SheetWorks_v25r1.Suppress", Properties.Resources.SuppressText),
    new CommandCapsule("SheetWorks_v25r1.CloseTab", Properties.Resources.CloseTab),
    new CommandCapsule("SheetWorks_v25r1.MaterialTab", Properties.Resources.MaterialTab),
    new CommandCapsule("SheetWorks_v25r1.CheckTab", Properties.Resources.CheckTab),
    new CommandCapsule("SheetWorks_v25r1.Gap", Properties.Resources.GapText),
    new CommandCapsule("SheetWorks_v25r1.HoleTenon", Properties.Resources.checkBoxOptionPercageMortaiseText),
    new CommandCapsule("SheetWorks_v25r1.HeightTenonTube", Properties.Resources.HeightTenonTubeText), 
    new CommandCapsule("SheetWorks_v25r1.Length", Properties.Resources.LengthText),
    new CommandCapsule("SheetWorks_v25r1.Width", Properties.Resources.WidthText),
    new CommandCapsule("SheetWorks_v25r1.Height", Properties.Resources.HeightText),
    new CommandCapsule("SheetWorks_v25r1.Number", Properties.Resources.NumberText),
    new CommandCapsule("SheetWorks_v25r1.groupBoxDetectionOptionsText", Properties.Resources.groupBoxDetectionOptionsText),
    new CommandCapsule("SheetWorks_v25r1.labelColorLayerContour", Properties.Resources.labelColorLayerContourText),
    new CommandCapsule("SheetWorks_v25r1.MaterialTab1", "Liste"),
    new CommandCapsule("SheetWorks_v25r1.EpaisseurTab", "Infos"),
    new OpenSTEPCapsule(),
    new AnalyseCapsule(),
    new ClassifyScriptSheetCapsule(),
    new ClassifySheetMetalPartCapsule(),
    new ClassifyScriptWeldmentCapsule(),
    new TransformMapAllv4Capsule(),
    new convertirCompPartCapsule(),
    new UnfoldComponentsCapsule(),
    new DXFSelectionCapsule(),
    new DXFUnfoldCapsule(),
    new dxfPlatineCapsule(),
    new TenonMultipleMatrixCapsule(),
    new TenonMultipleMatrixValidateCapsule(),
    new TenonTubeMultipleCapsule(),
    new TenonTubeMultipleValidateCapsule(),
    new activationCapsule(),
    new perimeter_unfoldCapsule(),
    new perimeter_assemblyCapsule(),
    new FillCornerCapsule(),
    new FillCornerValidateCapsule(),
    new SaveAsDXF2DCapsule(),
    new SaveAsDXFCapsule(),
    new RemoveEmptyLayerCapsule(),
    new CreateNotesCapsule(),
    new CreateQTYCapsule(),
    new CreateGravureCapsule(),
    new CreateGravureOptionCapsule(),
    new CreateGravureOptionValidateCapsule(),
    new CreateImprintCapsule(),
    new CreateDecoupeCapsule(),
    new convertirLayerCapsule(),
    new DXFLayerCapsule(),
    new IdentifyCCapsule(),
    new IdentifySameSheetMetalCompCapsule(),
    new MoveToLayerSheetMetalCapsule(),
    new MoveToLayerTubeCapsule(),
    new MoveToLayerDiversCapsule(),
    new MoveToMarquageLayerCapsule(),
    new BreakStructureCapsule(),
    new CreateStructureCapsule(),
    new DeleteCustomPropertiesCapsule(),
    new IdentifySameSheetMetalCompPlacementCapsule(),
    new test_tangentCapsule(),
    new SheetMetalQty5Capsule(),
    new MoveToLayer0Capsule(),
    new CreateTableQtyCapsule(),
    new CreateDrawingCapsule(),
    new SuppressUnfoldCapsule(),
    new CreateDrawingComponentCapsule(),
    new CreateDrawingPartCapsule(),
    new AddColorEdgesCapsule(),
		new CreateNotesBystronicCapsule(),
		new CloseDrawingCapsule(),
		new CloseAllCapsule(),
		new CloseOtherCapsule(),
		new CreateTableQtySimpleCapsule(),
    new ExportExcelSimpleCapsule(),
    new ExportExcelCapsule(),
    new SelectSheetCapsule(),
    new TopSurfaceCapsule(),
    new MarquageCapsule(),
    new SuppressColorCapsule(),
    new GrugeageEdgeCapsule(),
    new GrugeageEdgeValidateCapsule(),
    new FeatureCapsule(),
    new RapportCapsule(),
    new CommandConvertirCapsule(),
    new CommandSelectionnerCapsule(),
    new TransformMapAllFramePointsPositionTestCapsule(),
		new CalculQtyBodyCapsule(),
 		new MaterialSettingsCapsule(),		
 		new Material_AcierCapsule(),		
		new Material_AluCapsule(),		
		new Material_InoxCapsule(),
		new MaterialAllSheetValidateCapsule(),
    new LinkCenterFaceCapsule(),
    new LinkCenterFace1Capsule(),
    new DXFUnfoldOpenCapsule(),
		new CheckBendRadiusCapsule(),
		new ApplyBendCapsule(),
		new RapportSheetCapsule(),
		new SuppressSurfaceCapsule(),
		new SuppressMultiBodyCompCapsule(),
    new MaterialCapsule(),
    new MarquageEdgeCapsule(),
		new RapportHTMLCapsule(),
		new CheckLinkCapsule(),
    new CheckNameCapsule(),
	  new CheckSyntaxCapsule(),
    new BreakStructureSelectionCapsule(),
    new CalculBodyQtySymDuplicateVertexTESTCapsule(),
    new SelectUnfoldCapsule(),
    new DXFMultiBodyCapsule(),
		new DXFAutoCapsule(),
		new SheetMetalQtyOkCapsule(),
    new SheetMetalQtyCapsule(),
    new ImportedMultiBodyCalculQtyCapsule(),
    new ImportedMultiBodyConvert(),
    new ImportedMultiBodyClassifySheetMetalPartCapsule(),
    new ImportedMultiBodyDXFCapsule(),
		new AutoDXFImportedMultibodyCapsule(),
		new AutoDXFImportedOneBodyCapsule(),
    new convertAllCapsule(),
    new DXFUnfoldWithoutCloseForOpenCapsule(),
    new DXFGoodStructureAllCapsule(),
    new DXFAllBodyCapsule()
  };
		/// <summary>
		/// Commands initialized when the database option is on. It repeats the whole of capsules
		/// except AutoTab and DxfQty, and adds shortbend_assemblyCapsule after FeatureCapsule and
		/// MaterialOptionsCapsule and VautoCapsule after
		/// CalculBodyQtySymDuplicateVertexTESTCapsule. A command added to one array does not appear
		/// in the other, so a command meant for both modes must be added to both lists. Its ids
		/// must also match the ribbon XML that GetCustomUI returns for the same mode.
		/// </summary>
		private readonly CommandCapsule[] capsulesDataBase = new CommandCapsule[] {
    new CommandCapsule("SheetWorks_v25r1.RibbonTab", Properties.Resources.RibbonTabText),
    new CommandCapsule("SheetWorks_v25r1.PartGroup", Properties.Resources.PartGroupText),
    new CommandCapsule("SheetWorks_v25r1.TenonGroup", Properties.Resources.TenonGroupText),
    new CommandCapsule("SheetWorks_v25r1.SelectGroup", Properties.Resources.SelectGroupText),
    new CommandCapsule("SheetWorks_v25r1.ChiffrageGroup", Properties.Resources.ChiffrageGroupText),
    new CommandCapsule("SheetWorks_v25r1.LayerTab", Properties.Resources.LayerTabText),
    new CommandCapsule("SheetWorks_v25r1.ConvertTab", Properties.Resources.ConvertTabText),
    new CommandCapsule("SheetWorks_v25r1.SaveTab", Properties.Resources.SaveTabText),
    new CommandCapsule("SheetWorks_v25r1.BomTab", Properties.Resources.BomTab),
    new CommandCapsule("SheetWorks_v25r1.DrawingTab", Properties.Resources.DrawingTab),
    new CommandCapsule("SheetWorks_v25r1.DiversTab", Properties.Resources.DiversTabText),
    new CommandCapsule("SheetWorks_v25r1.InfosTab", Properties.Resources.InfosTabText),
    new CommandCapsule("SheetWorks_v25r1.groupBox1", Properties.Resources.groupBox1Text),
    new CommandCapsule("SheetWorks_v25r1.radioButton1", Properties.Resources.radioButton1Text),
    new CommandCapsule("SheetWorks_v25r1.radioButton2", Properties.Resources.radioButton2Text),
    new CommandCapsule("SheetWorks_v25r1.checkBox1", Properties.Resources.checkBox1Text),
    new CommandCapsule("SheetWorks_v25r1.radioButton4", Properties.Resources.radioButton4Text),
    new CommandCapsule("SheetWorks_v25r1.checkBoxNotes", Properties.Resources.checkBoxNotesText),
    new CommandCapsule("SheetWorks_v25r1.checkBox2", Properties.Resources.checkBox2Text),
    new CommandCapsule("SheetWorks_v25r1.label1", Properties.Resources.label1Text),
    new CommandCapsule("SheetWorks_v25r1.label2", Properties.Resources.label2Text),
    new CommandCapsule("SheetWorks_v25r1.label4", Properties.Resources.label4Text),
    new CommandCapsule("SheetWorks_v25r1.CBfolder_add_assembly_name", Properties.Resources.CBfolder_add_assembly_nameText),
    new CommandCapsule("SheetWorks_v25r1.groupBox3", Properties.Resources.groupBox3Text),
    new CommandCapsule("SheetWorks_v25r1.CBfolder_name_asm", Properties.Resources.CBfolder_name_asmText),
    new CommandCapsule("SheetWorks_v25r1.radioButton6", Properties.Resources.radioButton6Text),
    new CommandCapsule("SheetWorks_v25r1.groupBox4", Properties.Resources.groupBoxOpenStepFolderText),
    new CommandCapsule("SheetWorks_v25r1.groupBox5", Properties.Resources.groupBox5Text),
    new CommandCapsule("SheetWorks_v25r1.groupBox6", Properties.Resources.groupBox6Text),
    new CommandCapsule("SheetWorks_v25r1.groupBox7", Properties.Resources.groupBox7Text),
    new CommandCapsule("SheetWorks_v25r1.groupBoxTenon", Properties.Resources.TenonGroupText),
    new CommandCapsule("SheetWorks_v25r1.checkBoxOptionPercageMortaise", Properties.Resources.checkBoxOptionPercageMortaiseText),
    new CommandCapsule("SheetWorks_v25r1.CB_analyse_qty", Properties.Resources.CB_analyse_qtyText),
    new CommandCapsule("SheetWorks_v25r1.CB_qty_name", Properties.Resources.CB_qty_nameText),
    new CommandCapsule("SheetWorks_v25r1.CB_tube_qty", Properties.Resources.CB_tube_qtyText),
    new CommandCapsule("SheetWorks_v25r1.CB_close_deplie", Properties.Resources.CB_close_deplieText),
    new CommandCapsule("SheetWorks_v25r1.checkBoxNomAsm", Properties.Resources.checkBoxNomAsmText),
    new CommandCapsule("SheetWorks_v25r1.radioButton3", Properties.Resources.radioButton3Text),
    new CommandCapsule("SheetWorks_v25r1.CB_calque_deplie", Properties.Resources.checkBox_color_cutText),
    new CommandCapsule("SheetWorks_v25r1.CheckB_marquage", Properties.Resources.CheckB_marquageText),
    new CommandCapsule("SheetWorks_v25r1.TenonGroupGap", Properties.Resources.TenonGroupGapText),
    new CommandCapsule("SheetWorks_v25r1.TenonJeuLargeur", Properties.Resources.TenonJeuLargeurText),
    new CommandCapsule("SheetWorks_v25r1.TenonJeuLongueur", Properties.Resources.TenonJeuLongueurText),
    new CommandCapsule("SheetWorks_v25r1.TenonJeuHauteur", Properties.Resources.TenonJeuHauteurText),
    new CommandCapsule("SheetWorks_v25r1.TenonLongueur", Properties.Resources.TenonLongueurText),
    new CommandCapsule("SheetWorks_v25r1.TenonQty", Properties.Resources.TenonQtyText),
    new CommandCapsule("SheetWorks_v25r1.CalqueColorText", Properties.Resources.CalqueColorText),
    new CommandCapsule("SheetWorks_v25r1.MarquageColorText", Properties.Resources.MarquageColorText),
    new CommandCapsule("SheetWorks_v25r1.MarquageOptionsText", Properties.Resources.MarquageOptionsText),
    new CommandCapsule("SheetWorks_v25r1.CircularCornerDiameterText", Properties.Resources.CircularCornerDiameterText),
    new CommandCapsule("SheetWorks_v25r1.OpenTab", Properties.Resources.OpenSTEPtabText),
    new CommandCapsule("SheetWorks_v25r1.GravureGroup", Properties.Resources.GravureText),
    new CommandCapsule("SheetWorks_v25r1.InfoTab", Properties.Resources.InfoTabText),
    new CommandCapsule("SheetWorks_v25r1.Dxf", Properties.Resources.DxfText),
    new CommandCapsule("SheetWorks_v25r1.Assembly", Properties.Resources.AssemblyText),
    new CommandCapsule("SheetWorks_v25r1.Layer", Properties.Resources.LayerText),
    new CommandCapsule("SheetWorks_v25r1.Unfold", Properties.Resources.UnfoldTabText),
    new CommandCapsule("SheetWorks_v25r1.Classification", Properties.Resources.ClassificationText),
    new CommandCapsule("SheetWorks_v25r1.Part", Properties.Resources.PartText),
    new CommandCapsule("SheetWorks_v25r1.Break", Properties.Resources.BreakText),
    new CommandCapsule("SheetWorks_v25r1.Qty", Properties.Resources.QtyText),
    new CommandCapsule("SheetWorks_v25r1.Suppress", Properties.Resources.SuppressText),
    new CommandCapsule("SheetWorks_v25r1.CloseTab", Properties.Resources.CloseTab),
    new CommandCapsule("SheetWorks_v25r1.MaterialTab", Properties.Resources.MaterialTab),
    new CommandCapsule("SheetWorks_v25r1.CheckTab", Properties.Resources.CheckTab),
    new CommandCapsule("SheetWorks_v25r1.Gap", Properties.Resources.GapText),
    new CommandCapsule("SheetWorks_v25r1.HoleTenon", Properties.Resources.checkBoxOptionPercageMortaiseText),
    new CommandCapsule("SheetWorks_v25r1.HeightTenonTube", Properties.Resources.HeightTenonTubeText), 
    new CommandCapsule("SheetWorks_v25r1.Length", Properties.Resources.LengthText),
    new CommandCapsule("SheetWorks_v25r1.Width", Properties.Resources.WidthText),
    new CommandCapsule("SheetWorks_v25r1.Height", Properties.Resources.HeightText),
    new CommandCapsule("SheetWorks_v25r1.Number", Properties.Resources.NumberText),
    new CommandCapsule("SheetWorks_v25r1.groupBoxDetectionOptionsText", Properties.Resources.groupBoxDetectionOptionsText),
    new CommandCapsule("SheetWorks_v25r1.labelColorLayerContour", Properties.Resources.labelColorLayerContourText),
    new CommandCapsule("SheetWorks_v25r1.MaterialTab1", "Liste"),
    new CommandCapsule("SheetWorks_v25r1.EpaisseurTab", "Infos"),    
    new OpenSTEPCapsule(),
    new AnalyseCapsule(),
    new ClassifyScriptSheetCapsule(),
    new ClassifySheetMetalPartCapsule(),
    new ClassifyScriptWeldmentCapsule(),
    new TransformMapAllv4Capsule(),
    new convertirCompPartCapsule(),
    new UnfoldComponentsCapsule(),
    new DXFSelectionCapsule(),
    new DXFUnfoldCapsule(),
    new dxfPlatineCapsule(),
    new TenonMultipleMatrixCapsule(),
    new TenonMultipleMatrixValidateCapsule(),
    new TenonTubeMultipleCapsule(),
    new TenonTubeMultipleValidateCapsule(),
    new activationCapsule(),
    new perimeter_unfoldCapsule(),
    new perimeter_assemblyCapsule(),
    new FillCornerCapsule(),
    new FillCornerValidateCapsule(),
    new SaveAsDXF2DCapsule(),
    new SaveAsDXFCapsule(),
    new RemoveEmptyLayerCapsule(),
    new CreateNotesCapsule(),
    new CreateQTYCapsule(),
    new CreateGravureCapsule(),
    new CreateGravureOptionCapsule(),
    new CreateGravureOptionValidateCapsule(),
    new CreateImprintCapsule(),
    new CreateDecoupeCapsule(),
    new convertirLayerCapsule(),
    new DXFLayerCapsule(),
    new IdentifyCCapsule(),
    new IdentifySameSheetMetalCompCapsule(),
    new MoveToLayerSheetMetalCapsule(),
    new MoveToLayerTubeCapsule(),
    new MoveToLayerDiversCapsule(),
    new MoveToMarquageLayerCapsule(),
    new BreakStructureCapsule(),
    new CreateStructureCapsule(),
    new DeleteCustomPropertiesCapsule(),
    new IdentifySameSheetMetalCompPlacementCapsule(),
    new test_tangentCapsule(),
    new SheetMetalQty5Capsule(),
    new MoveToLayer0Capsule(),
    new CreateTableQtyCapsule(),
    new CreateDrawingCapsule(),
    new SuppressUnfoldCapsule(),
    new CreateDrawingComponentCapsule(),
    new CreateDrawingPartCapsule(),
    new AddColorEdgesCapsule(),
		new CreateNotesBystronicCapsule(),
		new CloseDrawingCapsule(),
		new CloseAllCapsule(),
		new CloseOtherCapsule(),
		new CreateTableQtySimpleCapsule(),
    new ExportExcelSimpleCapsule(),
    new ExportExcelCapsule(),
    new SelectSheetCapsule(),
    new TopSurfaceCapsule(),
    new MarquageCapsule(),
    new SuppressColorCapsule(),
    new GrugeageEdgeCapsule(),
    new GrugeageEdgeValidateCapsule(),
    new FeatureCapsule(),
    new shortbend_assemblyCapsule(),
    new RapportCapsule(),
    new CommandConvertirCapsule(),
    new CommandSelectionnerCapsule(),
    new TransformMapAllFramePointsPositionTestCapsule(),
		new CalculQtyBodyCapsule(),
 		new MaterialSettingsCapsule(),		
 		new Material_AcierCapsule(),		
		new Material_AluCapsule(),		
		new Material_InoxCapsule(),
		new MaterialAllSheetValidateCapsule(),
    new LinkCenterFaceCapsule(),
    new LinkCenterFace1Capsule(),
    new DXFUnfoldOpenCapsule(),
		new CheckBendRadiusCapsule(),
		new ApplyBendCapsule(),
		new RapportSheetCapsule(),
		new SuppressSurfaceCapsule(),
		new SuppressMultiBodyCompCapsule(),
    new MaterialCapsule(),
    new MarquageEdgeCapsule(),
		new RapportHTMLCapsule(),
		new CheckLinkCapsule(),
    new CheckNameCapsule(),
	  new CheckSyntaxCapsule(),
    new BreakStructureSelectionCapsule(),
    new CalculBodyQtySymDuplicateVertexTESTCapsule(),
    new MaterialOptionsCapsule(),
    new VautoCapsule(),
    new SelectUnfoldCapsule(),
    new DXFMultiBodyCapsule(),
		new DXFAutoCapsule(),
		new SheetMetalQtyOkCapsule(),
    new SheetMetalQtyCapsule(),
    new ImportedMultiBodyCalculQtyCapsule(),
    new ImportedMultiBodyConvert(),
    new ImportedMultiBodyClassifySheetMetalPartCapsule(),
    new ImportedMultiBodyDXFCapsule(),
		new AutoDXFImportedMultibodyCapsule(),
		new AutoDXFImportedOneBodyCapsule(),
    new convertAllCapsule(),
    new DXFUnfoldWithoutCloseForOpenCapsule(),
    new DXFGoodStructureAllCapsule(),
    new DXFAllBodyCapsule()
  };

		/// <summary>
		/// Prepares the add-in before Initialize. It only prompts for a database file when the
		/// database option is enabled and the stored path is empty. It then journals the auto-load
		/// of the add-in and returns true in every case, so loading goes on even when the user
		/// cancels the file choice.
		/// </summary>
		public bool Connect()
		{
			// With the option off, nothing about the database is checked or asked, and Connect
			// goes straight to the journal call.
			if (Properties.Settings.Default.checkBoxActiveDataBase.Equals(true))
			{
				// An empty stored path is the only case that triggers the prompt. A path that is
				// set but points to a missing file is not checked here.
				if (Properties.Settings.Default.textBoxDataBase == "")
				{
					// The message is modal, so the file dialog opens only after the user dismisses
					// it.
					MessageBox.Show("Merci de spécifier une base de donnée dans les options");
					String DBfilename = String.Empty;
					String strDBFileData = String.Empty;
					// The using block disposes the dialog once the chosen name has been read,
					// whichever button closes it.
					using (OpenFileDialog openFileDialog = new OpenFileDialog())
					{
						// The dialog opens at the root of drive C and shows only files ending in
						// .db.
						openFileDialog.InitialDirectory = "c:\\";
						openFileDialog.Filter = "Data Base files (*.db)|*.db";
						openFileDialog.FilterIndex = 2;
						// RestoreDirectory puts the process's current directory back after the
						// dialog closes, so browsing does not change relative paths used
						// elsewhere.
						openFileDialog.RestoreDirectory = true;
						// Only an OK result copies the file name. If the dialog is cancelled or
						// closed, strDBFileData keeps its empty initial value.
						if (openFileDialog.ShowDialog() == DialogResult.OK)
						{
							strDBFileData = openFileDialog.FileName;
						}
					}
					// The result is stored even when it is empty. After a cancel the path stays
					// blank, and the next Connect with the option on shows the message and the
					// dialog again.
					Properties.Settings.Default.textBoxDataBase = strDBFileData;
					// Save writes the user setting to disk, so the chosen path survives a restart
					// without a further prompt.
					Properties.Settings.Default.Save();
				}
			}
			// Records the auto-load of the add-in under the ribbon tab id in the journal, using
			// the manifest text from resources. This runs whether or not the database branch ran.
			JournalMethods.RecordAutoLoadAddIn("SheetWorks_v25r1.RibbonTab", Properties.Resources.AddInManifestInfo);
			return true;
		}

		/// <summary>
		/// Releases nothing: the handlers and the options page added in Initialize stay registered.
		/// </summary>
		public void Disconnect()
		{
		}

		/// <summary>
		/// Sets up every command and hook after Connect. Exactly one of the two capsule arrays is
		/// initialized, because the setting is a bool and the two branches test false and true. The
		/// context-menu, options-page and selection-handler hooks are then added in both modes.
		/// </summary>
		public void Initialize()
		{
			// Database option off: each command in capsules is initialized, which makes its id
			// available to Command.GetCommand and to the ribbon from GetCustomUI.
			if(Properties.Settings.Default.checkBoxActiveDataBase.Equals(false))
			{
				foreach (CommandCapsule capsule in capsules)
					capsule.Initialize();
			}
			// Database option on: capsulesDataBase is used instead. This is a separate if rather
			// than an else, but the two conditions cannot both hold for one read of a bool.
			if (Properties.Settings.Default.checkBoxActiveDataBase.Equals(true))
			{
				foreach (CommandCapsule capsule in capsulesDataBase)
					capsule.Initialize();							
			}
			// From here on the setup no longer depends on the database flag, so the context-menu
			// handler is hooked in both modes.
			Application.ContextMenuOpening += Application_ContextMenuOpening;
			// Adds ExportOptionsPage to the application options dialog.
			Application.AddOptionsPage(new ExportOptionsPage());
			// When the user selects a cylindrical bend, BendSelectionHandler can offer a wider
			// selection of related bends.
			Application.AddSelectionHandler<ICylindricalBend>(new BendSelectionHandler());
			// When the user selects a sheet-metal form, FormSelectionHandler offers the other
			// forms of the same kind.
			Application.AddSelectionHandler<ISheetMetalForm>(new FormSelectionHandler());
		}


    /// <summary>
    /// Adds add-in commands to two kinds of context menu, chosen by menu.Id. A right-click on an
    /// empty design tree gets the DXFUnfold, DXFUnfoldOpen, convertirCompPart and ApplyBend
    /// commands. A right-click on a multiple-object selection gets only convertirCompPart. Any
    /// other menu is left as it is. The commands are looked up by their string ids each time a menu
    /// opens, so the ids must match ones registered by the capsules that Initialize set up.
    /// </summary>
    private static void Application_ContextMenuOpening(object sender, ContextMenuEventArgs e)
    {
      ContextMenu menu = e.ContextMenu;
      // The if has no braces, so only the AddGroup call on the next line depends on it.
      if (menu.Id == ContextMenuId.DesignTreeEmpty)
      menu.AddGroup(new Command[] { Command.GetCommand("SheetWorks_v25r1.DXFUnfold"), Command.GetCommand("SheetWorks_v25r1.DXFUnfoldOpen"), Command.GetCommand("SheetWorks_v25r1.convertirCompPart"), Command.GetCommand("SheetWorks_v25r1.ApplyBend") });
      // This test is checked separately, and for this menu a one-command group is added.
      if (menu.Id == ContextMenuId.ObjectMultipleText)
      menu.AddGroup(new Command[] { Command.GetCommand("SheetWorks_v25r1.convertirCompPart") });
    }

    /// <summary>
    /// Offers a "bends smaller than or equal to" selection when a cylindrical bend is picked. It
    /// casts the bend to ISheetMetalFeature to reach its parent and walks every ICylindricalBend
    /// child of that parent, keeping those whose inner radius is not greater than the selected one.
    /// The selected bend itself passes the test, since its comparison is equal.
    /// </summary>
    private class BendSelectionHandler : SelectionHandler<ICylindricalBend>
		{
			public override ICollection<SelectionResult> CreateSelectionResults(ICylindricalBend selectedObject)
			{
				List<IDocObject> list = new List<IDocObject>();
				// Only siblings under the same parent are considered, so bends in other
				// sheet-metal features are never collected.
				foreach (ICylindricalBend child in ((IDocObject)((ISheetMetalFeature)selectedObject).Parent).GetChildren<ICylindricalBend>())
				{
					// CompareLengths compares within the modeller's length tolerance, and a
					// positive result means the child's radius is larger. Negating "> 0" keeps
					// smaller and equal ones. Example: with sibling radii 1 mm, 2 mm and 3 mm and
					// the 2 mm bend selected, the 1 mm and 2 mm bends are kept and the 3 mm bend
					// is skipped.
					if (!(Accuracy.CompareLengths(((IHasBendRadius)child).InnerRadius, ((IHasBendRadius)selectedObject).InnerRadius) > 0))
						list.Add((IDocObject)child);
				}
				// An empty list yields no suggestion at all rather than an entry that selects
				// nothing.
				if (!((IEnumerable<IDocObject>)list).Any())
					return new SelectionResult[0];
				// The threshold radius is formatted in the active window's length units for the
				// label, for example "2 mm" in a millimetre document.
				string str = Window.ActiveWindow.Units.Length.Format(((IHasBendRadius)selectedObject).InnerRadius);
				// The single result carries the label and the collected bends. Choosing it in the
				// UI selects them all.
				SelectionResult selectionResult = SelectionResult.Create(string.Format("Bends smaller than or equal to {0}", (object)str), (ICollection<IDocObject>)list);
				return new SelectionResult[1] { selectionResult };
			}
		}

		/// <summary>
		/// Offers "All forms of same type" for a picked sheet-metal form, by collecting every
		/// ISheetMetalForm child of the same parent feature whose runtime class equals that of the
		/// selection.
		/// </summary>
		private class FormSelectionHandler : SelectionHandler<ISheetMetalForm>
		{
			public override ICollection<SelectionResult> CreateSelectionResults(ISheetMetalForm selectedObject)
			{
				List<IDocObject> list = new List<IDocObject>();
				foreach (ISheetMetalForm child in ((IDocObject)((ISheetMetalFeature)selectedObject).Parent).GetChildren<ISheetMetalForm>())
				{
          // GetType compares exact runtime classes, so a form whose class merely derives from the
          // selected form's class is not included.
          if (child.GetType() == selectedObject.GetType())
            list.Add((IDocObject)child);
        }
				// Unlike the bend handler, there is no empty check: a result is always returned,
				// with whatever forms were matched.
				SelectionResult selectionResult = SelectionResult.Create("All forms of same type", (ICollection<IDocObject>)list);
				return new SelectionResult[1] { selectionResult };
			}
		}

		/// <summary>
		/// Supplies the ribbon XML for the add-in from the same flag Initialize uses. Ribbon is
		/// returned when the database option is off and RibbonDataBase when it is on. The command
		/// ids in each resource must belong to the capsule array initialized in that mode.
		/// </summary>
		public string GetCustomUI()
		{
      // Starts empty. The two following tests cover both values of the bool, so one resource
      // always replaces it.
      string xmlResource = "";
			if (Properties.Settings.Default.checkBoxActiveDataBase.Equals(false))
      {
				xmlResource = Properties.Resources.Ribbon;
      }
      if (Properties.Settings.Default.checkBoxActiveDataBase.Equals(true))
      {
				xmlResource = Properties.Resources.RibbonDataBase;
      }
      return xmlResource;
    }
	}
}
