/*
 * Embeds a print preview of a caller-supplied document, with a Print button docked across the top.
 * The constructor points the preview at that document. On OK in the caller's dialog, Print swaps
 * in a printer controller and prints the same PrintDocument, so the preview and the printout share
 * one document.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ELUSBRTPrintLibrary
{
    /// <summary>
    /// Shows a preview of the given document, with a Print button that opens the given print
    /// dialog and prints the document to the printer chosen there.
    /// </summary>
    public class PreviewDialogBox : UserControl
    {
        private System.Windows.Forms.PrintPreviewControl printPreviewControl;
        private System.Windows.Forms.Button buttonPrint;
        private PrintDocument m_printDocument;
        private PrintDialog m_printDialog;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The fill control is added before the top-docked button because WinForms docks controls
        /// in reverse collection order, so the button claims its strip first.
        /// </summary>
        private void InitializeComponent()
        {
            this.printPreviewControl = new System.Windows.Forms.PrintPreviewControl();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // printPreviewControl
            // 
            this.printPreviewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.printPreviewControl.Location = new System.Drawing.Point(0, 23);
            this.printPreviewControl.Name = "printPreviewControl";
            this.printPreviewControl.Size = new System.Drawing.Size(702, 594);
            this.printPreviewControl.TabIndex = 1;
            // 
            // buttonPrint
            // 
            this.buttonPrint.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonPrint.Location = new System.Drawing.Point(0, 0);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(702, 23);
            this.buttonPrint.TabIndex = 0;
            this.buttonPrint.Text = "Print";
            this.buttonPrint.UseVisualStyleBackColor = true;
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // PreviewDialogBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.printPreviewControl);
            this.Controls.Add(this.buttonPrint);
            this.Name = "PreviewDialogBox";
            this.Size = new System.Drawing.Size(702, 617);
            this.ResumeLayout(false);
        }

        public PreviewDialogBox(PrintDocument printDocument, PrintDialog printDialog)
        {
            InitializeComponent();
            // Both objects stay owned by the caller; Dispose releases only components.
            m_printDocument = printDocument;
            m_printDialog = printDialog;
            this.printPreviewControl.Document = m_printDocument;
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            if (m_printDialog.ShowDialog() == DialogResult.OK)
            {
                // The preview leaves its own controller on the document; print to the printer.
                m_printDocument.PrintController = new StandardPrintController();
                m_printDocument.Print();
            }
        }
    }
}
