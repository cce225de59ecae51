using System;
using System.Windows.Forms;
using MelraVex.Prototype.Editor;

namespace MelraVex.Prototype.Example
{
    /// <summary>
    /// Inserts the command-line text through FormatRTF into a RichTextBox, prints the box's RTF and
    /// shows the form.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Form form = new Form();
            RichTextBox richTextBox = new RichTextBox();
            richTextBox.Dock = DockStyle.Fill;
            form.Controls.Add(richTextBox);
            FormatRTF.InsertTextFormat(string.Join(" ", args), richTextBox);
            Console.WriteLine(richTextBox.Rtf);
            Application.Run(form);
        }
    }
}
