/*
 * Loads Structure.Standard into a Complexer that fills the form, optionally first calling Inport
 * with the text of the JSON file named by the first argument. The Up and Down keys move the
 * selection through Movement, and each control event is logged to standard output. The same data
 * object that was handed to Load is exported once the form has closed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Common.Complex;

namespace Example
{
    /// <summary>
    /// A host for the editor: shows Structure.Standard, filled from an optional JSON file, writes
    /// the control's events to standard output and the exported record when the window closes.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs the UI thread to run in a single-threaded apartment, which drag and
        /// drop depends on.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            var data = Structure.Standard;
            if (args.Length > 0)
            {
                data.Inport(File.ReadAllText(args[0]));
            }

            var complexer = new Complexer() { Dock = DockStyle.Fill };
            // KeyPreview lets the form see key presses before the focused child does, so the arrow
            // handler still runs while an input has focus.
            var form = new Form() { Text = "Complexer", KeyPreview = true, ClientSize = new System.Drawing.Size(480, 640) };
            form.Controls.Add(complexer);
            form.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Up)
                {
                    // The tests show that Movement stops at the first and last rows rather than
                    // wrapping.
                    complexer.Movement(-1);
                }
                else if (e.KeyCode == Keys.Down)
                {
                    complexer.Movement(1);
                }
            };
            form.FormClosed += (s, e) =>
            {
                Console.WriteLine(data.Export());
            };

            complexer.AtSelected += (s, item) => Console.WriteLine("Selected " + item.Data.Name);
            complexer.AtInputTextChanged += input => Console.WriteLine("TextChanged " + input.Data.Name + " " + input.Value);
            complexer.AtItemDoubleClick += item => Console.WriteLine("ItemDoubleClick " + item.Data.Name);
            complexer.AtInputDoubleClick += input => Console.WriteLine("InputDoubleClick " + input.Data.Name);
            complexer.AtItemDrop += (s, e) => Console.WriteLine("ItemDrop " + (s as ComplexItem).Data.Name);
            // A drop onto an input replaces its value with the dropped text, or with null if the
            // drop carries no text.
            complexer.AtInputDrop += (s, e) =>
            {
                (s as ComplexInput).Value = e.Data.GetData(DataFormats.Text) as string;
            };
            // Load runs before Application.Run, so the rows exist when the form first paints.
            complexer.Load(data);
            Application.Run(form);
        }
    }
}
