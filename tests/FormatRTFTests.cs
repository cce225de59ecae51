/*
 * Checks FormatRTF.InsertTextFormat against fresh RichTextBox instances. Each test builds a box
 * through Insert, sometimes with a starting font, and compares the box's Text with the expected
 * marker-free text. Font checks read the first character's font through FirstCharFont. The cases
 * cover style set and reset markers, bracketed size and name markers, doubled dollar signs,
 * malformed markers and markers that follow one another.
 */
using System.Drawing;
using System.Windows.Forms;
using MelraVex.Prototype.Editor;
using Xunit;

namespace MelraVex.Prototype.Tests
{
    /// <summary>
    /// Mono's RichTextBox applies a font set at the caret only while the box is empty, so fonts are
    /// asserted only for markers that come before any text.
    /// </summary>
    public class FormatRTFTests
    {
        private static RichTextBox Insert(string text, Font font = null)
        {
            RichTextBox box = new RichTextBox();
            // A preset font gives reset and name markers a base style and size to change; with
            // null, the box keeps its default font.
            if (font != null) box.Font = font;
            FormatRTF.InsertTextFormat(text, box);
            return box;
        }

        private static Font FirstCharFont(RichTextBox box)
        {
            // Selecting the first character makes SelectionFont report that character's font
            // rather than the caret's.
            box.Select(0, 1);
            return box.SelectionFont;
        }

        [Fact]
        public void InsertsTextAndTurnsMarkersIntoFonts()
        {
            RichTextBox box = Insert("$b+Title $$5 $x");
            // Expected text shows the marker before Title removed, $$ reduced to one literal
            // dollar and the dollar before x dropped.
            Assert.Equal("Title $5 x", box.Text);
            Assert.True(FirstCharFont(box).Bold);
        }

        [Fact]
        public void TextWithoutMarkerGoesInUnchanged()
        {
            Font font = new Font("DejaVu Sans", 10);
            RichTextBox box = Insert("plain text", font);
            Assert.Equal("plain text", box.Text);
            Assert.Equal(font, box.Font);
            Assert.Equal(font, FirstCharFont(box));
        }

        [Theory]
        [InlineData("$b-x", FontStyle.Italic | FontStyle.Underline)]
        [InlineData("$i-x", FontStyle.Bold | FontStyle.Underline)]
        [InlineData("$u-x", FontStyle.Bold | FontStyle.Italic)]
        public void ResetMarkersClearOnlyTheirOwnStyle(string text, FontStyle expected)
        {
            // All three styles start on, so each reset marker shows up as one missing flag; for
            // example, $b- on Bold|Italic|Underline leaves Italic|Underline.
            RichTextBox box = Insert(text, new Font("DejaVu Sans", 10, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline));
            Assert.Equal("x", box.Text);
            Assert.Equal(expected, FirstCharFont(box).Style);
        }

        [Fact]
        public void SizeAndNameMarkers()
        {
            Assert.Equal(20f, FirstCharFont(Insert("$s[20]x")).Size);
            // The name marker keeps the size 15 taken from the box's preset font.
            Font font = FirstCharFont(Insert("$f[DejaVu Serif]x", new Font("DejaVu Sans", 15)));
            Assert.Equal("DejaVu Serif", font.Name);
            Assert.Equal(15f, font.Size);
        }

        [Theory]
        [InlineData("$s12", "12")]
        [InlineData("$s[abc]", "[abc]")]
        [InlineData("$s[14", "[14")]
        [InlineData("a$", "a$")]
        public void MalformedMarkersAreWrittenAsText(string text, string expected)
        {
            // For the $s cases, the expected text drops only the marker letters and keeps the
            // unparsed remainder, while a trailing lone $ stays as written.
            Assert.Equal(expected, Insert(text).Text);
        }

        [Fact]
        public void MarkersRightAfterEachOtherAllApply()
        {
            RichTextBox box = Insert("$b+$i+$s[14]Title");
            Assert.Equal("Title", box.Text);
            Font font = FirstCharFont(box);
            Assert.Equal(FontStyle.Bold | FontStyle.Italic, font.Style);
            Assert.Equal(14f, font.Size);
            // A doubled dollar right after a marker still yields one literal dollar sign.
            Assert.Equal("$x", Insert("$b+$$x").Text);
        }
    }
}
