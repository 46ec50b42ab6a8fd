/*
 * Registers six SpaceClaim commands used as ribbon controls: text boxes, check boxes and a font
 * combo box. Each static class creates its command by name in Initialize and exposes it through a
 * Command property that looks it up again by that same name, so the property only finds a command
 * once Initialize has created it.
 */
using System.Drawing;

namespace SpaceClaim.Api.V22.Examples
{
	static class GravureTextBox
	{
		private const string commandText = "";

		private const string commandName = "SheetWorks_v25r1.GravureTextBox";

		public static void Initialize()
		{
		
			// Command.Create registers the command under commandName; the Text set here is the
			// control's initial content.
			Command command = Command.Create(commandName);
			command.Text = commandText;
		}
		public static Command Command
		{
			// Looks the command up on every access instead of caching it.
			get { return Command.GetCommand(commandName); }
		}
	}

	static class FileNameCheckBox
	{
		private const string commandName = "SheetWorks_v25r1.FileNameCheckBox";
		private const string commandText = "Nom du fichier";

		public static void Initialize()
		{

			Command command = Command.Create(commandName);
			command.Text = commandText;
		}
		public static Command Command
		{
			get { return Command.GetCommand(commandName); }
		}
	}

	static class IncrementCheckBox
	{
		private const string commandName = "SheetWorks_v25r1.IncrementCheckBox";
		private const string commandText = "Increment";

		public static void Initialize()
		{

			Command command = Command.Create(commandName);
			command.Text = commandText;
		}
		public static Command Command
		{
			get { return Command.GetCommand(commandName); }
		}
	}

	static class FontComboBox
	{
		/// <summary>
		/// Choices offered in the font box; the array order fixes their indexes.
		/// </summary>
		static readonly string[] fontList = { "Gunplay", "Arial"};
		private const string commandName = "SheetWorks_v25r1.Font";

		public static void Initialize()
		{
		
			Command command = Command.Create(commandName);
			// A fixed combo box accepts only list entries, and index 0 preselects Gunplay.
			command.ControlState = ComboBoxState.CreateFixed(fontList, 0);
		}
		public static Command Command
		{
			get { return Command.GetCommand(commandName); }
		}
	}

	static class HeightPoliceTextBox
	{
		/// <summary>
		/// Initial content of the height box, kept as text rather than as a number.
		/// </summary>
		private const string commandText = "5";

		private const string commandName = "SheetWorks_v25r1.HeightPoliceTextBox";

		public static void Initialize()
		{
		
			Command command = Command.Create(commandName);
			command.Text = commandText;
		}
		public static Command Command
		{
			get { return Command.GetCommand(commandName); }
		}
	}

	static class ImprintCheckBox
	{
		private const string commandName = "SheetWorks_v25r1.ImprintCheckBox";
		private const string commandText = "Imprint";

		public static void Initialize()
		{

			Command command = Command.Create(commandName);
			command.Text = commandText;
		}
		public static Command Command
		{
			get { return Command.GetCommand(commandName); }
		}
	}
}
