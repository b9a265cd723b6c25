/*
 * Prints logged temperature, humidity and dew point series on one page as a graph turned on its
 * side: time runs down the page and values run across it, with all text drawn vertically. A
 * constructor stores the three series and a string array of scale bounds in fields. Each time the
 * PrintDocument raises PrintPage, its handler reads those fields and works out the scales, axes,
 * tick labels, legend and the three polylines. The second constructor also places a
 * PreviewDialogBox, built over the same document and dialog, inside the form's panel. The header,
 * footer and their font start from fixed defaults, and optional values under a current-user
 * registry key can replace them at print time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ELUSBRTPrintLibrary
{
    public class PrintForm : Form
    {
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Parallel per-sample series. The drawing loop uses m_aTemperature.Length as the sample
        /// count and indexes the other two arrays with the same index, so they need at least that
        /// many elements.
        /// </summary>
        private float[] m_aHumidity, m_aDewPoint, m_aTemperature;
        /// <summary>
        /// Scale bounds as text. Index 0 is printed at the top end of the time axis and index 1 at
        /// the bottom end. Indexes 2/3 and 6/7 are upper/lower bounds for temperature and dew
        /// point, and 4/5 for humidity. Entries 2–7 must parse with float.Parse in the current
        /// culture, or the page handler throws.
        /// </summary>
        private string[] m_aMinMaxValue;
        /// <summary>
        /// Its Document is set to printDocument in InitializeComponent, so a printer chosen here
        /// applies to that document.
        /// </summary>
        public System.Windows.Forms.PrintDialog printDialog;
        public System.Drawing.Printing.PrintDocument printDocument;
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
        /// Wires printDocument's PrintPage and BeginPrint events to this class's handlers, attaches
        /// printDocument to printDialog, and docks panel1 to fill the maximised form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintForm));
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // printDocument
            // 
            this.printDocument.DocumentName = "ELUSBRTPrintPage";
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.Print_ELUSBRTGraph);
            this.printDocument.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.Print_Begin);
            // 
            // printDialog
            // 
            this.printDialog.Document = this.printDocument;
            this.printDialog.UseEXDialog = true;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(702, 617);
            this.panel1.TabIndex = 0;
            // 
            // PrintForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(702, 617);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PrintForm";
            this.Text = "EL-USB-RT Page Print Preview";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Keeps references to the caller's arrays rather than copies, so each printed page
        /// reflects their contents at print time.
        /// </summary>
        public PrintForm(float[] aHumidity, float[] aDewPoint, float[] aTemperature, string[] aMinMaxValue)
        {
            InitializeComponent();
            m_aHumidity = aHumidity;
            m_aDewPoint = aDewPoint;
            m_aTemperature = aTemperature;
            m_aMinMaxValue = aMinMaxValue;
        }

        /// <summary>
        /// Does the same as the first constructor and also fills panel1 with a preview control; the
        /// last parameter is not read.
        /// </summary>
        public PrintForm(float[] aHumidity, float[] aDewPoint, float[] aTemperature, string[] aMinMaxValue, string cmpPreview)
        {
            InitializeComponent();
            m_aHumidity = aHumidity;
            m_aDewPoint = aDewPoint;
            m_aTemperature = aTemperature;
            m_aMinMaxValue = aMinMaxValue;

            // The control gets the same document and dialog this form owns, so its output comes
            // from Print_ELUSBRTGraph.
            PreviewDialogBox pDialogBox = new PreviewDialogBox(this.printDocument, this.printDialog);
            this.panel1.Controls.Add(pDialogBox);
            pDialogBox.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// Hooked to BeginPrint but empty. The page handler keeps no state between calls, so
        /// nothing needs resetting per job.
        /// </summary>
        private void Print_Begin(object sender, System.Drawing.Printing.PrintEventArgs e)
        {

        }
        /// <summary>
        /// Draws the whole graph in one PrintPage call. HasMorePages is never set, so every print
        /// job is a single page.
        /// </summary>
        private void Print_ELUSBRTGraph(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Uses the full sheet (PageBounds, not MarginBounds). Every position below is a
            // fraction of this width and height, and the integer divisions truncate, e.g. x = 850
            // gives x/8 = 106.
            int x = e.PageBounds.Width;
            int y = e.PageBounds.Height;

            Pen pPen = new Pen(Color.Black, 3);
            Pen pPenTemp = new Pen(Color.Red, 1);
            pPenTemp.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            Pen pPenHum = new Pen(Color.Blue, 1);
            pPenHum.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            Pen pPenDew = new Pen(Color.Green, 1);
            pPenDew.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;

            System.Drawing.Font fontPrinting = new Font("Arial", 10);
            StringFormat rVert = new StringFormat();
            rVert.FormatFlags = StringFormatFlags.DirectionVertical;

            SolidBrush solidBrushBlack = new System.Drawing.SolidBrush(System.Drawing.Color.Black);

            // Unit labels sit just past the right ends of the two value axes: °C at the top axis
            // (temperature and dew point) and %rh at the bottom axis (humidity).
            e.Graphics.DrawString("°C", fontPrinting, solidBrushBlack, 7 * x / 8 + 20, y / 14 - 50, rVert);
            e.Graphics.DrawString("%rh", fontPrinting, solidBrushBlack, 7 * x / 8 + 20, 13 * y / 14 + 30, rVert);

            // Two value axes from about x/8 to 7x/8, one at 13y/14 for humidity and one at y/14
            // for temperature, joined by a time axis at x/8 - 3.
            e.Graphics.DrawLine(pPen, x / 8 - 7, 13 * y / 14, 7 * x / 8 + 1, 13 * y / 14);
            e.Graphics.DrawLine(pPen, x / 8 - 7, y / 14, 7 * x / 8 + 1, y / 14);
            e.Graphics.DrawLine(pPen, x / 8 - 3, y / 14 - 7, x / 8 - 3, 13 * y / 14 + 7);

            float fMin;
            float fMax;
            float fMaxTemperature;
            float fTemperatureRange;
            float fMaxHumidity;
            float fMaxDewPoint;
            float xTempValue;
            float xHumScale;
            int nDataCount;
            float yPosition;

	        // Temperature and dew point share one scale, spanning the smaller lower bound (3 or 7)
	        // to the larger upper bound (2 or 6).
	        if (float.Parse(m_aMinMaxValue[3].ToString()) < float.Parse(m_aMinMaxValue[7].ToString()))
	            fMin = float.Parse(m_aMinMaxValue[3].ToString());
	        else
		        fMin = float.Parse(m_aMinMaxValue[7].ToString());
	        if (float.Parse(m_aMinMaxValue[2].ToString()) > float.Parse(m_aMinMaxValue[6].ToString()))
		        fMax = float.Parse(m_aMinMaxValue[2].ToString());
	        else
		        fMax = float.Parse(m_aMinMaxValue[6].ToString());
	        // fMaxTemperature is the width of the shared scale. fTemperatureRange and fMaxDewPoint
	        // are the spreads of each series alone, and a zero spread means that series is flat.
	        fMaxTemperature = fMax - fMin;
	        fTemperatureRange = float.Parse(m_aMinMaxValue[2].ToString()) - float.Parse(m_aMinMaxValue[3].ToString());
            fMaxHumidity = float.Parse(m_aMinMaxValue[4].ToString()) - float.Parse(m_aMinMaxValue[5].ToString());
            fMaxDewPoint = float.Parse(m_aMinMaxValue[6].ToString()) - float.Parse(m_aMinMaxValue[7].ToString());

            nDataCount = m_aTemperature.Length;
	        // The gap between the axes, 13y/14 - y/14 = 6y/7, is split into nDataCount - 1 equal
	        // steps. For example, y = 1100 with 12 samples gives a step of about 85.7.
	        yPosition = 6f*y/(7*(nDataCount-1));

	        if (fMaxTemperature != 0)
	        {
		        // Pixels per degree, chosen so that the whole shared range fills 3x/4, from x/8 to
		        // 7x/8. For example, x = 850, fMin = 10 and fMax = 31 give 2550/84, about 30.36
		        // per degree.
		        xTempValue = 3f*x/(4*fMaxTemperature);
                // Seven equal intervals make eight ticks. In the example above each interval is 3
                // degrees, about 91 pixels, and the last tick lands at about 106 + 637.5, close to
                // 7x/8.
                float fInterval = (float)(fMaxTemperature / 7.0);
		        float[] tempValue;

		        // The full eight-tick scale is used unless both temperature and dew point are flat
		        // at different values. In that case only the two bounds are marked.
		        if (fTemperatureRange != 0 || fMaxDewPoint != 0)
		        {

                    // fMin is parsed back from its own string form before each interval is added.
                    tempValue = new float[] {   float.Parse(fMin.ToString()), 
                                                float.Parse(fMin.ToString()) + 1*fInterval, 
                                                float.Parse(fMin.ToString()) + 2*fInterval, 
                                                float.Parse(fMin.ToString()) + 3*fInterval, 
                                                float.Parse(fMin.ToString()) + 4*fInterval, 
                                                float.Parse(fMin.ToString()) + 5*fInterval, 
                                                float.Parse(fMin.ToString()) + 6*fInterval, 
                                                float.Parse(fMin.ToString()) + 7*fInterval
			        };

                    // x axis values
                    e.Graphics.DrawString(tempValue[0].ToString(), fontPrinting, solidBrushBlack, x / 8, y / 14 - 40, rVert);
                    e.Graphics.DrawLine(pPen, x / 8 + 1 * (fInterval * xTempValue), y / 14 - 5, x / 8 + 1 * (fInterval * xTempValue), y / 14 + 2);
                    // Format "00.0" pads to two integer digits and TrimStart then strips leading
                    // zeros. For example, 5.5 prints as "5.5", 13 prints as "13.0", 0.5 prints as
                    // ".5", and -3 prints as "-03.0" because the leading '-' stops the trim. The
                    // first label at index 0 is printed with plain ToString instead.
                    e.Graphics.DrawString(tempValue[1].ToString("00.0").TrimStart(new Char[] { '+', '0' }), fontPrinting, solidBrushBlack, x / 8 + 1 * (fInterval * xTempValue), y / 14 - 40, rVert);
                    e.Graphics.DrawLine(pPen, x / 8 + 2 * (fInterval * xTempValue), y / 14 - 5, x / 8 + 2 * (fInterval * xTempValue), y / 14 + 2);
                    e.Graphics.DrawString(tempValue[2].ToString("00.0").TrimStart(new Char[] { '+', '0' }), fontPrinting, solidBrushBlack, x / 8 + 2 * (fInterval * xTempValue), y / 14 - 40, rVert);
                    e.Graphics.DrawLine(pPen, x / 8 + 3 * (fInterval * xTempValue), y / 14 - 5, x / 8 + 3 * (fInterval * xTempValue), y / 14 + 2);
                    e.Graphics.DrawString(tempValue[3].ToString("00.0").TrimStart(new Char[] { '+', '0' }), fontPrinting, solidBrushBlack, x / 8 + 3 * (fInterval * xTempValue), y / 14 - 40, rVert);
                    e.Graphics.DrawLine(pPen, x / 8 + 4 * (fInterval * xTempValue), y / 14 - 5, x / 8 + 4 * (fInterval * xTempValue), y / 14 + 2);
                    e.Graphics.DrawString(tempValue[4].ToString("00.0").TrimStart(new Char[] { '+', '0' }), fontPrinting, solidBrushBlack, x / 8 + 4 * (fInterval * xTempValue), y / 14 - 40, rVert);
                    e.Graphics.DrawLine(pPen, x / 8 + 5 * (fInterval * xTempValue), y / 14 - 5, x / 8 + 5 * (fInterval * xTempValue), y / 14 + 2);
                    e.Graphics.DrawString(tempValue[5].ToString("00.0").TrimStart(new Char[] { '+', '0' }), fontPrinting, solidBrushBlack, x / 8 + 5 * (fInterval * xTempValue), y / 14 - 40, rVert);
                    e.Graphics.DrawLine(pPen, x / 8 + 6 * (fInterval * xTempValue), y / 14 - 5, x / 8 + 6 * (fInterval * xTempValue), y / 14 + 2);
                    e.Graphics.DrawString(tempValue[6].ToString("00.0").TrimStart(new Char[] { '+', '0' }), fontPrinting, solidBrushBlack, x / 8 + 6 * (fInterval * xTempValue), y / 14 - 40, rVert);
                    // The last tick uses fMaxTemperature * xTempValue directly rather than 7 *
                    // fInterval, so it lands exactly on the full scale width.
                    e.Graphics.DrawLine(pPen, x / 8 + fMaxTemperature * xTempValue, y / 14 - 5, x / 8 + fMaxTemperature * xTempValue, y / 14 + 2);
                    e.Graphics.DrawString(tempValue[7].ToString("00.0").TrimStart(new Char[] { '+', '0' }), fontPrinting, solidBrushBlack, x / 8 + fMaxTemperature * xTempValue, y / 14 - 40, rVert);
		        }
		        else
		        {
                    // Only two marks: fMin at x/4 and fMax at 3x/4. The drawing loop places the
                    // flat dew point and temperature series on these same positions.
                    tempValue = new float[] {fMin, fMax};
			        e.Graphics.DrawLine(pPen, x/4, y/14-5, x/4, y/14+2);
                    e.Graphics.DrawString(tempValue[0].ToString(), fontPrinting, solidBrushBlack, x / 4, y / 14 - 40, rVert);
			        e.Graphics.DrawLine(pPen, 3*x/4, y/14-5, 3*x/4, y/14+2);
                    e.Graphics.DrawString(tempValue[1].ToString("00.0").TrimStart(new Char[] { '+', '0' }), fontPrinting, solidBrushBlack, 3 * x / 4, y / 14 - 40, rVert);
		        }
	        }
	        else
	        {
		        // When all temperature and dew point bounds are equal, one label from entry 2 is
		        // drawn at 5x/8. Both series are later drawn as vertical lines at that position,
		        // so this scale value is not read by the loop.
		        xTempValue = 10;
                e.Graphics.DrawString(m_aMinMaxValue[2].ToString(), fontPrinting, solidBrushBlack, 5 * x / 8, y / 14 - 40, rVert);
		        e.Graphics.DrawLine(pPen, 5*x/8, y/14-5, 5*x/8, y/14+2);
	        }

	        // Humidity gets its own scale on the bottom axis, with ten equal intervals from the
	        // lower bound (entry 5) to the upper bound (entry 4).
	        if (fMaxHumidity != 0)
	        {
                float[] xHumValue;
		        xHumValue = new float[]{float.Parse(m_aMinMaxValue[5].ToString()), 
                            float.Parse(m_aMinMaxValue[5].ToString()) + 1*(float)(fMaxHumidity/10.0), 
                            float.Parse(m_aMinMaxValue[5].ToString()) + 2*(float)(fMaxHumidity/10.0), 
                            float.Parse(m_aMinMaxValue[5].ToString()) + 3*(float)(fMaxHumidity/10.0), 
                            float.Parse(m_aMinMaxValue[5].ToString()) + 4*(float)(fMaxHumidity/10.0),
					        float.Parse(m_aMinMaxValue[5].ToString()) + 5*(float)(fMaxHumidity/10.0),
					        float.Parse(m_aMinMaxValue[5].ToString()) + 6*(float)(fMaxHumidity/10.0),
					        float.Parse(m_aMinMaxValue[5].ToString()) + 7*(float)(fMaxHumidity/10.0),
					        float.Parse(m_aMinMaxValue[5].ToString()) + 8*(float)(fMaxHumidity/10.0),
					        float.Parse(m_aMinMaxValue[5].ToString()) + 9*(float)(fMaxHumidity/10.0),
					        float.Parse(m_aMinMaxValue[5].ToString()) + 10*(float)(fMaxHumidity/10.0)};

		        // Pixels per humidity unit over the same 3x/4 span. For example, bounds 30 and 80
		        // with x = 850 give 2550/200 = 12.75, so each 5-unit interval is 63.75 pixels.
		        xHumScale = 3f*x/(4*fMaxHumidity);

		        e.Graphics.DrawLine(pPen, x/8 + 1*((float)(fMaxHumidity/10.0) * xHumScale), 13*y/14-5, x/8 + 1*((float)(fMaxHumidity/10.0) * xHumScale), 13*y/14+2);
		        e.Graphics.DrawLine(pPen, x/8 + 2*((float)(fMaxHumidity/10.0) * xHumScale), 13*y/14-5, x/8 + 2*((float)(fMaxHumidity/10.0) * xHumScale), 13*y/14+2);
		        e.Graphics.DrawLine(pPen, x/8 + 3*((float)(fMaxHumidity/10.0) * xHumScale), 13*y/14-5, x/8 + 3*((float)(fMaxHumidity/10.0) * xHumScale), 13*y/14+2);
		        e.Graphics.DrawLine(pPen, x/8 + 4*((float)(fMaxHumidity/10.0) * xHumScale), 13*y/14-5, x/8 + 4*((float)(fMaxHumidity/10.0) * xHumScale), 13*y/14+2);
		        e.Graphics.DrawLine(pPen, x/8 + 5*((float)(fMaxHumidity/10.0) * xHumScale), 13*y/14-5, x/8 + 5*((float)(fMaxHumidity/10.0) * xHumScale), 13*y/14+2);
		        e.Graphics.DrawLine(pPen, x/8 + 6*((float)(fMaxHumidity/10.0) * xHumScale), 13*y/14-5, x/8 + 6*((float)(fMaxHumidity/10.0) * xHumScale), 13*y/14+2);
		        e.Graphics.DrawLine(pPen, x/8 + 7*((float)(fMaxHumidity/10.0) * xHumScale), 13*y/14-5, x/8 + 7*((float)(fMaxHumidity/10.0) * xHumScale), 13*y/14+2);
		        e.Graphics.DrawLine(pPen, x/8 + 8*((float)(fMaxHumidity/10.0) * xHumScale), 13*y/14-5, x/8 + 8*((float)(fMaxHumidity/10.0) * xHumScale), 13*y/14+2);
		        e.Graphics.DrawLine(pPen, x/8 + 9*((float)(fMaxHumidity/10.0) * xHumScale), 13*y/14-5, x/8 + 9*((float)(fMaxHumidity/10.0) * xHumScale), 13*y/14+2);
		        // The final tick uses the full range times the scale, so it meets the right end of
		        // the axis exactly instead of depending on ten summed steps.
		        e.Graphics.DrawLine(pPen, x/8 + fMaxHumidity*xHumScale, 13*y/14-5, x/8 + fMaxHumidity*xHumScale, 13*y/14+2);

		        e.Graphics.DrawString(xHumValue[0].ToString(), fontPrinting, solidBrushBlack, x/8, 13*y/14+20, rVert);
                e.Graphics.DrawString(xHumValue[1].ToString("00.0").TrimStart(new Char[] { '+', '0' }), fontPrinting, solidBrushBlack, x / 8 + 1 * ((float)(fMaxHumidity / 10.0) * xHumScale), 13 * y / 14 + 20, rVert);
                e.Graphics.DrawString(xHumValue[2].ToString("00.0").TrimStart(new Char[] { '+', '0' }), fontPrinting, solidBrushBlack, x / 8 + 2 * ((float)(fMaxHumidity / 10.0) * xHumScale), 13 * y / 14 + 20, rVert);
                e.Graphics.DrawString(xHumValue[3].ToString("00.0").TrimStart(new Char[] { '+', '0' }), fontPrinting, solidBrushBlack, x / 8 + 3 * ((float)(fMaxHumidity / 10.0) * xHumScale), 13 * y / 14 + 20, rVert);
                e.Graphics.DrawString(xHumValue[4].ToString("00.0").TrimStart(new Char[] { '+', '0' }), fontPrinting, solidBrushBlack, x / 8 + 4 * ((float)(fMaxHumidity / 10.0) * xHumScale), 13 * y / 14 + 20, rVert);
                e.Graphics.DrawString(xHumValue[5].ToString("00.0").TrimStart(new Char[] { '+', '0' }), fontPrinting, solidBrushBlack, x / 8 + 5 * ((float)(fMaxHumidity / 10.0) * xHumScale), 13 * y / 14 + 20, rVert);
                e.Graphics.DrawString(xHumValue[6].ToString("00.0").TrimStart(new Char[] { '+', '0' }), fontPrinting, solidBrushBlack, x / 8 + 6 * ((float)(fMaxHumidity / 10.0) * xHumScale), 13 * y / 14 + 20, rVert);
                e.Graphics.DrawString(xHumValue[7].ToString("00.0").TrimStart(new Char[] { '+', '0' }), fontPrinting, solidBrushBlack, x / 8 + 7 * ((float)(fMaxHumidity / 10.0) * xHumScale), 13 * y / 14 + 20, rVert);
                e.Graphics.DrawString(xHumValue[8].ToString("00.0").TrimStart(new Char[] { '+', '0' }), fontPrinting, solidBrushBlack, x / 8 + 8 * ((float)(fMaxHumidity / 10.0) * xHumScale), 13 * y / 14 + 20, rVert);
                e.Graphics.DrawString(xHumValue[9].ToString("00.0").TrimStart(new Char[] { '+', '0' }), fontPrinting, solidBrushBlack, x / 8 + 9 * ((float)(fMaxHumidity / 10.0) * xHumScale), 13 * y / 14 + 20, rVert);
                e.Graphics.DrawString(xHumValue[10].ToString("00.0").TrimStart(new Char[] { '+', '0' }), fontPrinting, solidBrushBlack, x / 8 + fMaxHumidity * xHumScale, 13 * y / 14 + 20, rVert);
	        }
	        else
	        {
		        // With a flat humidity series, one label from entry 4 and one tick are drawn at
		        // x/2, and the series is drawn as a vertical line there.
		        xHumScale = 10;
                e.Graphics.DrawString(m_aMinMaxValue[4].ToString(), fontPrinting, solidBrushBlack, 4 * x / 8, 13 * y / 14 + 20, rVert);
		        e.Graphics.DrawLine(pPen, 4*x/8, 13*y/14-5, 4*x/8, 13*y/14+2);
	        }
            // Entry 0 labels the top of the time axis, where the last sample is plotted. Entry 1
            // labels the bottom, where the first sample is plotted.
            e.Graphics.DrawString(m_aMinMaxValue[0].ToString(), fontPrinting, solidBrushBlack, x / 8 - 25, y / 14, rVert);
            e.Graphics.DrawString(m_aMinMaxValue[1].ToString(), fontPrinting, solidBrushBlack, x / 8 - 25, 13 * y / 14 - 100 + 1, rVert);

            e.Graphics.DrawString("Time", fontPrinting, solidBrushBlack, x / 8 - 45, 12 * y / 14 + 25, rVert);

            // Legend down the left margin: a solid red sample for temperature, a dashed blue one
            // for humidity and a dash-dot green one for dew point. Each has its name drawn
            // vertically below it.
            e.Graphics.DrawLine(pPenTemp, x / 8 - 40, 2 * y / 10, x / 8 - 40, 3 * y / 10 - 20);
            e.Graphics.DrawString("Temperature", fontPrinting, solidBrushBlack, x / 8 - 50, 3 * y / 10, rVert);

            e.Graphics.DrawLine(pPenHum, x / 8 - 40, 4 * y / 10, x / 8 - 40, 5 * y / 10 - 20);
            e.Graphics.DrawString("Humidity", fontPrinting, solidBrushBlack, x / 8 - 50, 5 * y / 10, rVert);

            e.Graphics.DrawLine(pPenDew, x / 8 - 40, 6 * y / 10, x / 8 - 40, 7 * y / 10 - 20);
            e.Graphics.DrawString("Dew Point", fontPrinting, solidBrushBlack, x / 8 - 50, 7 * y / 10, rVert);

            PointF[] dataTempGraph = new PointF[nDataCount];
            PointF[] dataHumidityGraph = new PointF[nDataCount];
            PointF[] dataDewGraph = new PointF[nDataCount];

            // Walks from the last sample to the first. Sample k is placed at y/14 + (nDataCount -
            // 1 - k) * yPosition, so the last sample sits on the top axis and the first on the
            // bottom axis. The value picks the horizontal position.
            for (int i = nDataCount; i > 0; i--)
            {
				// A flat temperature is drawn on the full scale too. Only when the dew point is flat
				// as well is it drawn at the fMax mark (3x/4).
				if (fMaxTemperature != 0 && (fTemperatureRange != 0 || fMaxDewPoint != 0))
					dataTempGraph[i-1]	= new PointF(x/8+(m_aTemperature[i-1]-fMin)*xTempValue, y/14+(nDataCount-i)*yPosition);
				else if (fMaxTemperature == 0)
					dataTempGraph[i-1]	= new PointF(5*x/8, y/14+(nDataCount-i)*yPosition);
				else
					dataTempGraph[i-1]	= new PointF(3*x/4, y/14+(nDataCount-i)*yPosition);

                // Humidity is offset by its own lower bound (entry 5), parsed again for every
                // point, and scaled by xHumScale. It is not affected by the temperature and dew
                // point cases.
                if (fMaxHumidity != 0)
					dataHumidityGraph[i-1] = new PointF(x/8+(m_aHumidity[i-1]-(float.Parse(m_aMinMaxValue[5])))*(xHumScale), y/14+(nDataCount-i)*yPosition);
				else
			        dataHumidityGraph[i-1] = new PointF(4*x/8, y/14+(nDataCount-i)*yPosition);

				// A flat dew point is drawn on the full scale too. Only when the temperature is flat
				// as well is it drawn at the fMin mark (x/4).
				if (fMaxTemperature != 0 && (fTemperatureRange != 0 || fMaxDewPoint != 0))
					dataDewGraph[i-1] = new PointF(x/8 + (m_aDewPoint[i-1] - fMin)*(xTempValue), y/14+(nDataCount-i)*yPosition);
				else if (fMaxTemperature == 0)
					dataDewGraph[i-1] = new PointF(5*x/8, y/14+(nDataCount-i)*yPosition);
				else
					dataDewGraph[i-1] = new PointF(x/4, y/14+(nDataCount-i)*yPosition);
            }

            // Each polyline joins the points in array order, from the first sample at the bottom
            // to the last at the top.
            e.Graphics.DrawLines(pPenTemp, dataTempGraph);
            e.Graphics.DrawLines(pPenHum, dataHumidityGraph);
            e.Graphics.DrawLines(pPenDew, dataDewGraph);

            String header = "Temperature Humidity Graph";
            String footer = "Lansano Electronics Inc.";
            string fontNamePrint = "Arial";
            int fontSizePrint = 10;
            // Any exception while opening or reading the key is ignored. Values assigned before
            // the failure stay in effect: for example, if the font size cannot be converted, the
            // header, footer and font name read earlier are still used.
            try
            {
                string strRegPath = "SOFTWARE\\Lansano Electronics Ltd.\\EL-USB-RT\\Settings";
                // OpenSubKey returns null when the key does not exist, and then every default
                // stays. The using statement disposes the key after the if block runs.
                using (Microsoft.Win32.RegistryKey kSetting = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strRegPath))
                if (kSetting != null)
                {
                    object objHeaderText = kSetting.GetValue("HeaderTextForPrint");
                    if (objHeaderText != null)
                        header = objHeaderText.ToString();

                    object objFooterText = kSetting.GetValue("FooterTextForPrint");
                    if (objFooterText != null)
                        footer = objFooterText.ToString();

                    object objFontPrint = kSetting.GetValue("FontNameForPrint");
                    if (objFontPrint != null)
                        fontNamePrint = objFontPrint.ToString();

                    object objFontSizePrint = kSetting.GetValue("FontSizeForPrint");
                    // The value must convert to a 16-bit integer; if it does not, Convert throws
                    // and the catch below keeps the default size of 10.
                    if (objFontSizePrint != null)
                        fontSizePrint = Convert.ToInt16(objFontSizePrint);
                }
            }
            catch (System.Exception)
            {
            }

            // graph header and footer
            System.Drawing.Font fontHeaderFooter = new Font(fontNamePrint, fontSizePrint, FontStyle.Bold);
            // Both strings are roughly centred along the page height by assuming each vertical
            // character takes fontSizePrint units. For example, the 26-character default header at
            // size 10 with y = 1100 starts at 550 - 130 = 420. The header is placed near the right
            // edge and the footer at x = 22.
            e.Graphics.DrawString(header, fontHeaderFooter, solidBrushBlack, x - 50, y / 2 - header.Length * fontSizePrint / 2, rVert);
            e.Graphics.DrawString(footer, fontHeaderFooter, solidBrushBlack, 22, y / 2 - footer.Length * fontSizePrint / 2, rVert);

            // Releases every font, brush, format and pen created in this call, since the handler
            // runs again for each print or preview render.
            fontHeaderFooter.Dispose();
            solidBrushBlack.Dispose();
            rVert.Dispose();
            fontPrinting.Dispose();
            pPenDew.Dispose();
            pPenHum.Dispose();
            pPenTemp.Dispose();
            pPen.Dispose();
        }
    }
}
