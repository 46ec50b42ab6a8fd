// The start: an example program that plays the CAD host's part for the add-in and no more. It
// loads the add-in as the host does (Connect, Initialize, GetCustomUI) and shows one window with a
// button per command of the ribbon XML, under its tab and group captions, and an Options button
// for the page the add-in adds. A click updates the command and runs it only when it is enabled.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples;
using SpaceClaim.Api.V22.Extensibility;

static class Program
{
    static readonly System.Collections.Generic.List<Button> ribbonButtons = new System.Collections.Generic.List<Button>();

    [STAThread]
    static void Main()
    {
        Session.Reset();
        var addIn = new SheetWorks_v25r1();
        addIn.Connect();
        addIn.Initialize();
        XDocument ribbon = XDocument.Parse(addIn.GetCustomUI());
        Document doc = Document.Create();
        Window.Create(doc.MainPart, true);

        var form = new Form { Text = "Host", Width = 1000, Height = 600 };
        SpaceClaim.Api.V22.Application.MainWindow = form;
        var tabs = new TabControl { Dock = DockStyle.Fill };
        foreach (XElement tab in ribbon.Descendants("tab"))
        {
            var page = new TabPage(Caption(tab));
            var groups = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            foreach (XElement group in tab.Elements("group"))
            {
                var box = new GroupBox { Text = Caption(group), AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
                var buttons = new FlowLayoutPanel { Location = new Point(6, 18), AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, FlowDirection = FlowDirection.TopDown };
                foreach (XElement b in group.Elements("button"))
                    buttons.Controls.Add(Button(Command.GetCommand((string)b.Attribute("command"))));
                box.Controls.Add(buttons);
                groups.Controls.Add(box);
            }
            page.Controls.Add(groups);
            tabs.TabPages.Add(page);
        }
        var options = new Button { Text = "Options", Dock = DockStyle.Bottom };
        options.Click += (s, e) => ShowOptions(form);
        form.Controls.Add(tabs);
        form.Controls.Add(options);
        System.Windows.Forms.Application.Run(form);
    }

    static string Caption(XElement e) => Command.GetCommand((string)e.Attribute("command"))?.Text ?? (string)e.Attribute("id");

    /// <summary>A ribbon button, enabled as its command is after an update.</summary>
    static Button Button(Command command)
    {
        var button = new Button { Text = command.Text, AutoSize = true, Tag = command };
        ribbonButtons.Add(button);
        Refresh(button);
        button.Click += (s, e) =>
        {
            command.Update();
            if (command.IsEnabled)
                command.Execute();
            ribbonButtons.ForEach(Refresh);
        };
        return button;
    }

    static void Refresh(Button button)
    {
        var command = (Command)button.Tag;
        command.Update();
        button.Enabled = command.IsEnabled;
    }

    /// <summary>The Options dialog: the add-in's page; OK saves it.</summary>
    static void ShowOptions(Form owner)
    {
        foreach (OptionsPage page in SpaceClaim.Api.V22.Application.OptionsPages)
        {
            using (var dialog = new Form { Text = page.Command.Text, Width = 900, Height = 700 })
            {
                Control control = page.CreateControl();
                var scroll = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                scroll.Controls.Add(control);
                dialog.Controls.Add(scroll);
                dialog.Controls.Add(ok);
                dialog.AcceptButton = ok;
                page.OnLoad(control);
                if (dialog.ShowDialog(owner) == DialogResult.OK)
                    page.OnSave(control);
            }
        }
    }
}
