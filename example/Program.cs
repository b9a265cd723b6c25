using System;
using System.Linq;
using System.Windows.Forms;
using ELUSBRTPrintLibrary;

namespace ELUSBRTPrintExample
{
    /// <summary>
    /// Prints a short series of readings as the calling program does: with no argument it opens
    /// the preview window; with "print" it shows the print dialog and prints on OK.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // One reading every ten minutes from 08:00; reading 0 lands at the bottom of the page.
            float[] aTemperature = { 18.5f, 19.2f, 20.4f, 21.8f, 22.6f, 23.1f, 22.4f };
            float[] aHumidity = { 62f, 58f, 55f, 51f, 47f, 45f, 48f };
            float[] aDewPoint = { 11.1f, 10.7f, 11.1f, 11.3f, 10.7f, 10.6f, 11.0f };
            string[] aMinMaxValue = { "09:00", "08:00",
                aTemperature.Max().ToString(), aTemperature.Min().ToString(),
                aHumidity.Max().ToString(), aHumidity.Min().ToString(),
                aDewPoint.Max().ToString(), aDewPoint.Min().ToString() };

            if (args.Length > 0 && args[0] == "print")
            {
                PrintForm form = new PrintForm(aHumidity, aDewPoint, aTemperature, aMinMaxValue);
                if (form.printDialog.ShowDialog() == DialogResult.OK)
                    form.printDocument.Print();
            }
            else
            {
                Application.Run(new PrintForm(aHumidity, aDewPoint, aTemperature, aMinMaxValue, "preview"));
            }
        }
    }
}
