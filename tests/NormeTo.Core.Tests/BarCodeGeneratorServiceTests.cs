using System;
using Xunit;

namespace NormeTo.Core.Tests
{
    public class BarCodeGeneratorServiceTests
    {
        /// <summary>
        /// ARGB pixel values: opaque black is 0xFF000000, and White, -1, is 0xFFFFFFFF.
        /// </summary>
        const int Black = unchecked((int)0xFF000000);
        const int White = -1;

        [Fact]
        public void Ean13GetsBarsGuardBarsAndDigitsBelow()
        {
            var generator = new BarCodeGeneratorService();
            // Thirteen digits with a valid check digit give 33 rows of 512 pixels: bars on top,
            // digits below.
            var rows = generator.CreateBarcode("4006381333931");

            Assert.Equal(33, rows.Length);
            Assert.All(rows, row => Assert.Equal(512, row.Length));
            Assert.Contains(Black, rows[0]);
            Assert.Equal(Black, rows[5][66]);
            Assert.Equal(White, rows[5][64]);
            // first digit "4" is drawn from column 38: its vertical stroke lies in lines 19 to 23
            Assert.Equal(Black, rows[20][39]);
            Assert.Equal(White, rows[1][39]);

            // without the check digit only the bar row is made
            Assert.Single(generator.CreateBarcode("400638133393"));
            // Changing only the check digit makes the code throw.
            Assert.ThrowsAny<ArgumentException>(() => generator.CreateBarcode("4006381333932"));
        }
    }
}
