/*
 * Checks PrintForm by rendering its first page to an in-memory image and sampling pixel colours
 * where the scales should place each series: red for temperature, green for dew point, blue for
 * humidity. Helpers build five-reading series and the eight-string min/max array, then search a
 * small pixel window for a colour. Other tests cover an unparseable min/max entry, page settings
 * read from a registry key whose path is taken from the print handler, and the preview form's
 * document wiring.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ELUSBRTPrintLibrary.Tests
{
    public class PrintFormTests
    {
        // Five readings, flat at both ends so that the lines run straight down there.
        static float[] Series(float first, float last)
        {
            return new float[] { first, first, (first + last) / 2, last, last };
        }

        static string[] MinMax(float[] temperature, float[] humidity, float[] dewPoint)
        {
            // The order of the min/max strings follows Program: two time strings, then the max and
            // min of temperature, humidity and dew point, so index 6 is the dew point maximum.
            return new string[] { "12:00", "10:00",
                temperature.Max().ToString(), temperature.Min().ToString(),
                humidity.Max().ToString(), humidity.Min().ToString(),
                dewPoint.Max().ToString(), dewPoint.Min().ToString() };
        }

        static Bitmap PrintToBitmap(PrintForm form)
        {
            // PreviewPrintController renders pages to images instead of a printer.
            PreviewPrintController controller = new PreviewPrintController();
            form.printDocument.PrintController = controller;
            form.printDocument.Print();
            return (Bitmap)controller.GetPreviewPageInfo()[0].Image;
        }

        static Bitmap PrintPage(float[] temperature, float[] dewPoint, float[] humidity)
        {
            return PrintToBitmap(new PrintForm(humidity, dewPoint, temperature, MinMax(temperature, humidity, dewPoint)));
        }

        static bool IsColour(Color pixel, Color colour)
        {
            // Each channel may differ by up to 59 to accept antialiased pixels; pure red matches
            // (210, 40, 30).
            return Math.Abs(pixel.R - colour.R) < 60 && Math.Abs(pixel.G - colour.G) < 60 && Math.Abs(pixel.B - colour.B) < 60;
        }

        // True when the colour is found within a pixel of column px, in the ten rows from py
        // towards the middle of the page.
        static bool HasColour(Bitmap page, Color colour, float px, float py)
        {
            // Scanning towards the middle keeps the window on the page, upward from 13y/14 and
            // downward from y/14.
            int step = py > page.Height / 2 ? -1 : 1;
            for (int row = 0; row < 10; row++)
                for (int dx = -1; dx <= 1; dx++)
                    if (IsColour(page.GetPixel((int)Math.Round(px) + dx, (int)py + step * row), colour))
                        return true;
            return false;
        }

        [Fact]
        public void PrintsEachSeriesWhereTheScalesPutIt()
        {
            Bitmap page = PrintPage(Series(15, 25), Series(5, 12), Series(80, 30));
            // The plot is expected to span three quarters of the width from x/8, with reading 0 at
            // 13y/14 and the last reading at y/14. On an 800-pixel page, shared(15) = 100 + 10 *
            // 2400 / 80 = 400.
            int x = page.Width, y = page.Height;

            // Temperature and dew point share the scale 5..25, humidity has its own, 30..80.
            Func<float, float> shared = value => x / 8 + (value - 5) * 3f * x / (4 * 20f);
            Func<float, float> humid = value => x / 8 + (value - 30) * 3f * x / (4 * 50f);
            Assert.True(HasColour(page, Color.Red, shared(15), 13 * y / 14));
            Assert.True(HasColour(page, Color.Red, shared(25), y / 14));
            Assert.True(HasColour(page, Color.Green, shared(5), 13 * y / 14));
            Assert.True(HasColour(page, Color.Green, shared(12), y / 14));
            Assert.True(HasColour(page, Color.Blue, humid(80), 13 * y / 14));
            Assert.True(HasColour(page, Color.Blue, humid(30), y / 14));
            Assert.False(HasColour(page, Color.Red, shared(25), 13 * y / 14));
        }

        // The column of each flat series is given in eighths of the page width; 0 for a series
        // that moves.
        [Theory]
        [InlineData(20, 20, 5, 12, 30, 80, 7, 0, 0)]    // flat temperature at the top of the scale, moving dew point
        [InlineData(15, 25, 10, 10, 30, 80, 0, 1, 0)]   // flat dew point at the bottom of the scale, moving temperature
        [InlineData(20, 20, 20, 20, 30, 80, 5, 5, 0)]   // zero shared span
        [InlineData(20, 20, 10, 10, 30, 80, 6, 2, 0)]   // flat temperature and dew point that differ
        [InlineData(15, 25, 5, 12, 50, 50, 0, 0, 4)]    // flat humidity
        public void DrawsAFlatSeriesAtItsFixedColumn(float t0, float t1, float d0, float d1, float h0, float h1, int temperatureEighths, int dewPointEighths, int humidityEighths)
        {
            // The first row uses the shared range 5..20, which puts a flat 20 at 7 eighths. The
            // second uses the range 10..25, which puts a flat 10 at 1 eighth.
            Bitmap page = PrintPage(Series(t0, t1), Series(d0, d1), Series(h0, h1));

            int[] eighths = { temperatureEighths, dewPointEighths, humidityEighths };
            Color[] colours = { Color.Red, Color.Green, Color.Blue };
            for (int i = 0; i < eighths.Length; i++)
                if (eighths[i] != 0)
                    Assert.True(HasColour(page, colours[i], eighths[i] * page.Width / 8, page.Height / 3), colours[i].Name);
        }

        [Fact]
        public void MinMaxThatDoesNotParseMakesPrintingThrow()
        {
            float[] series = Series(10, 20);
            string[] minMax = MinMax(series, series, series);
            // The test expects this entry to be parsed during printing, so the word surfaces as a
            // FormatException from Print.
            minMax[6] = "high";
            PrintForm form = new PrintForm(series, series, series, minMax);

            Assert.Throws<FormatException>(() => PrintToBitmap(form));
        }

        // The settings key, as PrintForm's print handler names it.
        static string SettingsKeyPath()
        {
            MethodInfo handler = typeof(PrintForm).GetMethod("Print_ELUSBRTGraph", BindingFlags.Instance | BindingFlags.NonPublic);
            // Finds ldstr followed by a string token whose top byte is 0x70, resolves each
            // literal, and takes the first that starts with SOFTWARE\.
            byte[] il = handler.GetMethodBody().GetILAsByteArray();
            for (int i = 0; i + 4 < il.Length; i++)
                if (il[i] == 0x72 && il[i + 4] == 0x70) // ldstr and a string token
                {
                    string text = handler.Module.ResolveString(BitConverter.ToInt32(il, i + 1));
                    if (text.StartsWith("SOFTWARE\\"))
                        return text;
                }
            throw new InvalidOperationException("no settings key");
        }

        [Fact]
        public void PrintsWithPageSettingsFromTheRegistry()
        {
            string path = SettingsKeyPath();
            // The font size value is not a number; the assertion only checks that the plot still
            // lands on its scale.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
            {
                key.SetValue("HeaderTextForPrint", "Cold room");
                key.SetValue("FooterTextForPrint", "Store 4");
                key.SetValue("FontNameForPrint", "Courier New");
                key.SetValue("FontSizeForPrint", "large");
            }
            try
            {
                Bitmap page = PrintPage(Series(15, 25), Series(5, 12), Series(30, 80));

                // The first temperature, 15, on the shared scale 5..25.
                Assert.True(HasColour(page, Color.Red, page.Width / 8 + 10 * 3f * page.Width / 80, 13 * page.Height / 14));
            }
            finally
            {
                // Deleting the tree in finally keeps these settings out of other tests even when
                // the assertion fails.
                Registry.CurrentUser.DeleteSubKeyTree(path);
            }
        }

        [Fact]
        public void PreviewFormShowsItsOwnDocument()
        {
            float[] series = Series(10, 20);
            PrintForm form = new PrintForm(series, series, series, MinMax(series, series, series), "preview");

            // Single fails unless exactly one PreviewDialogBox sits inside the form's first
            // control.
            PreviewDialogBox preview = form.Controls[0].Controls.OfType<PreviewDialogBox>().Single();
            Assert.Same(form.printDocument, preview.Controls.OfType<PrintPreviewControl>().Single().Document);
        }
    }
}
