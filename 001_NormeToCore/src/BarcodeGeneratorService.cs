/*
 * Renders content as an EAN-13 barcode into a jagged array of pixel rows, with one int per pixel.
 * CreateBarcode first asks the ZXing writer for a single 512-pixel row of bars. Content whose
 * length is not 13 gets only that row. For 13 characters it adds 32 more rows: rows 1 to 16 are
 * white apart from six fixed guard bars, and rows 17 to 32 are white. It then paints each
 * character as a 24-by-32 glyph from the column bitmaps, at that character's fixed starting
 * column, across rows 1 to 32.
 */
using ZXing;
using ZXing.Common;

namespace NormeTo.Core
{
    public class BarCodeGeneratorService : IBarCodeGeneratorService
    {
        /// <summary>
        /// Opaque black as a 32-bit ARGB value; White is -1, which has all 32 bits set.
        /// </summary>
        private const int Black = unchecked((int)0xFF000000);
        private const int White = -1;

        /// <summary>
        /// Pixel width of every output row; the same value is passed to the writer so its row
        /// copies one-to-one.
        /// </summary>
        private const int OneDWidth = 512;
        private const int DigitHeight = 32;
        private const int DigitWidth = 24;
        /// <summary>
        /// Total output rows for 13-character content: the encoded row plus DigitHeight rows of
        /// glyph drawing, 1 + 32 = 33.
        /// </summary>
        private const int CodeHeight = 33;
        /// <summary>
        /// Rows 1 through BarHeight - 1 carry the guard bars, and the text-area rows start at this
        /// index.
        /// </summary>
        private const int BarHeight = 17;

        private const int GuardBarCount = 6;
        private const int GuardBarWidth = 4;

        /// <summary>
        /// Ten glyphs indexed by digit value, each holding 24 ints: one int per pixel column, with
        /// bit n set where row n of the glyph is black.
        /// </summary>
        private readonly int[][] _digitGlyphs = new []
        {
            new [] {0, 0, 16776704, 67108736, 134217696, 536870896, 536870904, 1069548028, 1040187516, 2080374844, 2013265950, 2013265950, 2013265950, 2013265950, 2013265950, 2080374846, 1040187516, 1065353724, 536870904, 268435448, 134217712, 67108800, 16776960, 0},
            new [] {0, 0, 192, 2013266912, 2013266416, 2013266416, 2013266168, 2013266168, 2013266044, 2013266044, 2147483646, 2147483646, 2147483646, 2147483646, 2147483646, 2013265920, 2013265920, 2013265920, 2013265920, 2013265920, 2013265920, 2013265920, 0, 0},
            new [] {0, 0, 2013265936, 2080374904, 2113929464, 2130706556, 2139095100, 2145386558, 2146435102, 2146959390, 2046558238, 2029912094, 2021589054, 2017443902, 2015359486, 2014314492, 2013790204, 2013396984, 2013331440, 2013282240, 2013265920, 0, 0, 0},
            new [] {0, 0, 1006632960, 1006633020, 2013265980, 2013265950, 2013388830, 2013388830, 2013388830, 2013388830, 2013388830, 2013388830, 2013392926, 1006893118, 1040449276, 1057488892, 536854524, 536846328, 268374000, 134154176, 66846720, 7340032, 0, 0},
            new [] {0, 16252928, 16646144, 16711680, 16760832, 16773120, 16250880, 15990272, 15794048, 15744960, 15732720, 15730684, 15729150, 15728766, 2147483646, 2147483646, 2147483646, 2147483646, 2147483646, 15728640, 15728640, 15728640, 15728640, 0},
            new [] {0, 0, 0, 1006698494, 2013331454, 2013331454, 2013331454, 2013331454, 2013327390, 2013327390, 2013327390, 2013327390, 2080501790, 1006759966, 1040445470, 1066393630, 536862750, 268419102, 268419102, 67076126, 33423360, 0, 0, 0},
            new [] {0, 2080768, 33553920, 134217600, 268435392, 536870880, 1073741808, 1065477112, 2113986808, 2080436348, 2013327420, 2013327420, 2013327390, 2013327390, 2080501790, 1040314398, 1057480734, 1073733662, 536862750, 268419102, 134184960, 33423360, 0, 0},
            new [] {0, 30, 30, 1610612766, 1879048222, 2080374814, 2130706462, 2143289374, 2146435102, 536739870, 268402718, 67100702, 16775198, 4193822, 524254, 131070, 32766, 8190, 1022, 254, 62, 0, 0, 0},
            new [] {0, 29360128, 133695424, 536612848, 536756216, 1073692664, 1073741820, 2081422972, 2080898110, 2013526046, 2013523998, 2013523998, 2013523998, 2013786142, 2081421374, 1008729150, 1073741820, 1073725436, 536813560, 268308464, 133956576, 31457280, 0, 0},
            new [] {0, 0, 32640, 2013396960, 2013528048, 2013790200, 2013790204, 2014306556, 2014281788, 2014249022, 2014248990, 2014248990, 1007616030, 1007616030, 1041170494, 520585342, 535265788, 268435452, 134217720, 67108848, 33554400, 4194176, 122880, 0}
        };

        /// <summary>
        /// Left pixel column of each of the 13 glyphs, indexed by character position; the last
        /// glyph spans columns 406 to 429, inside the 512-pixel row.
        /// </summary>
        private readonly int[] _digitColumns = new []
        {38, 82, 110, 138, 166, 194, 222, 266, 294, 322, 350, 378, 406};
        /// <summary>
        /// Left pixel column of each guard bar, each GuardBarWidth pixels wide; for example, the
        /// first covers columns 66 to 69.
        /// </summary>
        private readonly int[] _guardBarColumns = new []
        {66, 74, 250, 258, 434, 442};

        public BarCodeGeneratorService()
        {
        }

        public int[][] CreateBarcode(string content)
        {
            var multiFormatWriter = new MultiFormatWriter();
            // Height 1 makes the result hold one row of modules scaled to OneDWidth pixels.
            var rawCode = multiFormatWriter.encode(content, BarcodeFormat.EAN_13, OneDWidth, 1);
            int[] outputRow1 = new int[OneDWidth];
            BitArray row = rawCode.getRow(0, null);
            for (int i = 0; i < OneDWidth; i++)
            {
                // A set bit in the writer's row marks a bar, which is drawn black.
                outputRow1[i] = row[i] ? Black : White;
            }

            int[][] outputRows;
            // Only 13-character content gets glyphs, because the loops below index exactly 13
            // positions in content and _digitColumns.
            if (content.Length != 13)
            {
                outputRows = new int[1][];
                outputRows[0] = outputRow1;
                return outputRows;
            }

            outputRows = new int[CodeHeight][];
            outputRows[0] = outputRow1;
            // generate bar area with guard bars
            for (int j = 1; j < BarHeight; j++)
            {
                outputRows[j] = new int[OneDWidth];
                for (int i = 0; i < OneDWidth; i++)
                {
                    outputRows[j][i] = White;
                }

                for (int guardBar = 0; guardBar < GuardBarCount; guardBar++)
                {
                    for (int i = 0; i < GuardBarWidth; i++)
                    {
                        outputRows[j][_guardBarColumns[guardBar] + i] = Black;
                    }
                }
            }

            // generate text area
            for (int j = BarHeight; j < CodeHeight; j++)
            {
                outputRows[j] = new int[OneDWidth];
                for (int i = 0; i < OneDWidth; i++)
                {
                    outputRows[j][i] = White;
                }
            }

            // generate digits
            for (int digitIndex = 0; digitIndex < 13; digitIndex++)
            {
                // Converts the character to 0..9 by its offset from '0'; any non-digit character
                // gives a value outside that range, so the _digitGlyphs lookup throws
                // IndexOutOfRangeException.
                int digit = content[digitIndex] - '0';
                for (int column = 0; column < DigitWidth; column++)
                {
                    for (int line = 0; line < DigitHeight; line++)
                    {
                        // Shift binds tighter than &, so this tests bit line of the column's int;
                        // line + 1 skips the encoded row, so glyph rows 0..31 land on output rows
                        // 1..32 and overwrite the white fill in both the guard-bar and text areas.
                        outputRows[line + 1][_digitColumns[digitIndex] + column] =
                            (_digitGlyphs[digit][column] & 1 << line) != 0 ? Black : White;
                    }
                }
            }

            return outputRows;
        } 
    }
}
