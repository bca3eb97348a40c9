/*
 * Gives the tests shared data and a way to drive the add-in's WinForms UI without a person.
 * ProductZip packs ProductXml and Drawing into a ZIP, and Browse shows a form and clicks its
 * Browse button. WithDialogs answers each modal dialog as it opens by means of a timer, using
 * ChooseFile for file dialogs and ReadMessage for message boxes. Field reaches the form's private
 * controls by reflection, so Click, Grid and Rows depend on the form's field names.
 * FreshUserFolder and ForgetLanguage reset the per-user state that holds the language choice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RevitProject.Language;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RevitProject.Tests
{
    /// <summary>Test data and ways to drive the form as a user does.</summary>
    static class Support
    {
        /// <summary>
        /// Holds two modules. Type 0 has a visible and a hidden parameter that share the name Flow,
        /// plus two connections. Type 3 has one parameter and no connection-data.
        /// </summary>
        internal const string ProductXml = @"<?xml version=""1.0"" encoding=""utf-8""?>
<revit-xml version=""1.1"">
  <generalinfo air-handler-unit-term=""AHU,Roof 1"" />
  <modules>
    <module type=""0"" refdxf=""unit.dxf"">
      <module-parameters>
        <parameter visible=""1"" engtext=""Airflow"" svtext=""Luftflöde"" unit=""l/s"" parameter-name=""Flow"" parameter-type=""HVACAirflow"" parameter-group=""pg_mechanical_airflow"" is-instance=""0"">547</parameter>
        <parameter visible=""0"" engtext=""Hidden"" svtext=""Dold"" unit=""m"" parameter-name=""Flow"" parameter-type=""Bogus"" parameter-group=""nogroup"" is-instance=""1"">12</parameter>
      </module-parameters>
      <connection-data>
        <connection id=""1"" system-type=""Supply"" geometry-type=""Rectangle"" height=""0.4"" width=""0.6"" insertion-point=""0 0.5 1"" direction=""0 0 1""><parameter unit=""l/s"" parameter-name=""Flow"">547</parameter></connection>
        <connection id=""2"" system-type=""Extract"" geometry-type=""Circle"" height=""0.25"" insertion-point=""1 0.5 0.5"" direction=""1 0 0""><parameter unit=""Pa"" parameter-name=""Pressure"">80</parameter></connection>
      </connection-data>
    </module>
    <module type=""3"" refdxf=""comp.dxf"">
      <module-parameters>
        <parameter visible=""1"" engtext=""Weight"" svtext=""Vikt"" unit=""kg"" parameter-name=""Weight"" parameter-type=""Number"" parameter-group=""PG_GENERAL"" is-instance=""1"">40</parameter>
      </module-parameters>
    </module>
  </modules>
</revit-xml>";

        /// <summary>
        /// A minimal DXF text whose header gives the drawing's extents; the comp.dxf text in
        /// ProductZip has no header.
        /// </summary>
        internal const string Drawing = "0\nSECTION\n2\nHEADER\n9\n$EXTMIN\n10\n-1.0\n20\n-0.5\n30\n-0.3\n9\n$EXTMAX\n10\n1.0\n20\n0.5\n30\n1.2\n0\nENDSEC\n0\nEOF\n";

        /// <summary>Points the add-in's per-user folder at a new empty folder, and forgets the language read.</summary>
        internal static void FreshUserFolder()
        {
            // Only a new path is set; the folder is not created here. This variable and the static
            // language cache are process-wide, which is why the assembly attribute above turns off
            // parallel tests.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            ForgetLanguage();
        }

        /// <summary>Makes the add-in read the stored language again, as a new session does.</summary>
        internal static void ForgetLanguage()
        {
            // Uses reflection on a private static field. If _CurrentLanguage is renamed in Helper,
            // GetField returns null and this call throws.
            typeof(Helper).GetField("_CurrentLanguage", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>Writes a ZIP holding the given files (name, text).</summary>
        internal static string Zip(params string[] namesAndTexts)
        {
            // Arguments are read in pairs, entry name then text, so an odd count throws on the
            // last name.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            using (ZipArchive archive = ZipFile.Open(path, ZipArchiveMode.Create))
                for (int i = 0; i < namesAndTexts.Length; i += 2)
                    using (StreamWriter writer = new StreamWriter(archive.CreateEntry(namesAndTexts[i]).Open()))
                        writer.Write(namesAndTexts[i + 1]);
            return path;
        }

        internal static string ProductZip(string xml = ProductXml)
        {
            // The XML entry is named product.XML, with an upper-case extension, and comp.dxf holds
            // only "0\nEOF\n".
            return Zip("product.XML", xml, "unit.dxf", Drawing, "comp.dxf", "0\nEOF\n");
        }

        internal static T Field<T>(object owner, string name)
        {
            // Only fields declared on the object's own type are found; an unknown name gives null
            // from GetField and a NullReferenceException here.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        internal static void Click(Form form, string button)
        {
            // PerformClick raises Click only when the button can be selected, which needs a
            // visible form; that is why Browse shows the form first.
            Field<Button>(form, button).PerformClick();
        }

        /// <summary>
        /// Runs the action while answering, in order, the dialogs it opens: each answer gets the
        /// next new form shown. Answers may open dialogs of their own.
        /// </summary>
        internal static void WithDialogs(Action action, params Action<Form>[] answers)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            // Forms already open when the call starts are never answered.
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            // A WinForms timer ticks on the UI thread, so it fires while action blocks in a modal
            // dialog's message loop. An action that opens no dialog therefore receives no answers.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // Takes the most recently opened visible form that has not been answered yet.
                    // With no such form, or no answers left, the tick does nothing and waits for
                    // the next one.
                    Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(m => m.Visible && !seen.Contains(m));
                    if (dialog == null || queue.Count == 0)
                        return;
                    // Marked before the answer runs, so later ticks can tell a dialog opened by
                    // the answer apart from this one.
                    seen.Add(dialog);
                    queue.Dequeue()(dialog);
                };
                timer.Start();
                action();
            }
            // Every answer must have been used. For example, Browse with messages expects the file
            // dialog and then exactly one message box.
            Assert.Empty(queue);
        }

        /// <summary>Answers a file dialog by typing the path and pressing Open.</summary>
        internal static Action<Form> ChooseFile(string path)
        {
            return dialog =>
            {
                // The file dialog must be a managed form whose file-name box is the first enabled
                // drop-down ComboBox.
                Control fileName = AllControls(dialog).OfType<ComboBox>().First(m => m.Enabled && m.DropDownStyle == ComboBoxStyle.DropDown);
                fileName.Text = path;
                // The mnemonic '&' is stripped before the button text is matched against "Open".
                AllControls(dialog).OfType<Button>().First(m => m.Text.Replace("&", "") == "Open").PerformClick();
            };
        }

        /// <summary>Reads a message box's text and closes it.</summary>
        internal static Action<Form> ReadMessage(List<string> messages)
        {
            return box =>
            {
                // Reads the message box form's private msgbox_text field, so this works only where
                // the box is a managed form with that field.
                messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                box.Close();
            };
        }

        static IEnumerable<Control> AllControls(Control parent)
        {
            // Depth-first, listing each control before its children.
            return parent.Controls.Cast<Control>().SelectMany(m => new[] { m }.Concat(AllControls(m)));
        }

        /// <summary>Shows a form on the project document and presses Browse with the ZIP.</summary>
        internal static MainForm Browse(MainForm form, string zip, List<string> messages = null)
        {
            // Clicking needs a visible form. A form that is already shown is not shown again, so a
            // test can browse the same form a second time.
            if (!form.Visible)
                form.Show();
            // Passing a messages list adds an answer for one message box after the file dialog,
            // for ZIPs that make the form report an error.
            WithDialogs(() => Click(form, "BtnBrowse"), messages == null ? new[] { ChooseFile(zip) } : new[] { ChooseFile(zip), ReadMessage(messages) });
            return form;
        }

        internal static DataGridView Grid(MainForm form, string name)
        {
            return Field<DataGridView>(form, name);
        }

        /// <summary>The rows of a grid, each as its first three visible cells' values joined by '|'.</summary>
        internal static string[] Rows(DataGridView grid)
        {
            // Convert.ToString turns an empty cell's null into an empty string. For example, the
            // first module row gives "False|Unit|unit.dxf".
            return grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Where(c => c.Visible).Take(3).Select(c => Convert.ToString(c.Value)))).ToArray();
        }
    }
}
