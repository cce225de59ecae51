/*
 * Inserts text into a RichTextBox at its selection while reading inline "$" markers that switch
 * underline, bold, italic, font size and font name for the text that follows. InsertTextFormat
 * walks the string with one index, p, alternating between decoding a marker and inserting the
 * plain run up to the next "$". Each marker builds a new Font from the previous one and assigns it
 * to SelectionFont before the next run is inserted, so styles accumulate: "$b+$i+x" gives a bold
 * italic "x". A doubled "$$" yields a literal "$".
 */
using tom;
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;

namespace MelraVex.Prototype.Editor
{
    public static class FormatRTF
    {
        //搜索标记
        public const string FormatChar = "$";       //格式分隔符
        /// <summary>
        /// Only single characters of these markers are compared. The letter after "$" is matched
        /// case-insensitively, so "$B+" also works. The "+" or "-" must match exactly.
        /// </summary>
        public const string SetUnderline = "$u+";
        public const string ResetUnderline = "$u-";
        public const string SetBold = "$b+";
        public const string ResetBold = "$b-";
        public const string SetItalic = "$i+";
        public const string ResetItalic = "$i-";
        /// <summary>
        /// The size and font-name markers take their value in square brackets right after the
        /// letter, as in "$s[12]" or "$f[name]"; only the letter itself is compared.
        /// </summary>
        public const string SetFontSize = "$s";
        public const string SetFontName = "$f";

        /// <summary>
        /// Each insertion replaces the current selection and leaves the caret after it, so the runs
        /// land in order. A null text throws on the first IndexOf.
        /// </summary>
        public static void InsertTextFormat(string text, RichTextBox richTextBox)
        {
            // With no marker, the text goes in as is and the selection font is left untouched.
            if (text.IndexOf(FormatChar) < 0)
            {
                richTextBox.SelectedText = text;
                return;
            }
            // SelectionFont is null when the selection spans several fonts, so the control's font
            // is the fallback. This clone is the running font that every marker modifies.
            Font newFont = richTextBox.SelectionFont == null ? (Font)richTextBox.Font.Clone() : (Font)richTextBox.SelectionFont.Clone();

            int p, pMax;
            p = text.IndexOf(FormatChar, 0);
            if (p > 0) richTextBox.SelectedText = text.Substring(0, p);
            // The loop ends once no "$" remains at or after p. When no further "$" exists, the run
            // step below reaches the end of the string, so trailing text is inserted before this
            // check fails.
            while (text.IndexOf(FormatChar, p) >= 0)
            {
                if (text[p] == FormatChar[0])
                {
                    if (text.Length > p + 1)
                    {  //判断标记是否合法
                        // p now points at the marker letter. A "$" as the last character skips
                        // this block and is inserted by the run step.
                        ++p;
                        if (text[p] == FormatChar[0])
                        {
                            //连续两个$字符是转义字符，表示插入文本$
                        }
                        else if (text[p].ToString().ToLower()[0] == SetUnderline[1])
                        {  //$u后是下划线格式设定
                            // A letter with nothing after it is not decoded. The "$" is dropped
                            // and the run step inserts the letter itself, so a trailing "$b" shows
                            // as "b".
                            if (text.Length > p + 1)
                            {  //判断标记是否合法
                                try
                                {
                                    // Any character other than "+" or "-" in this position is
                                    // still consumed, with the style unchanged, so "$bxHi" inserts
                                    // only "Hi".
                                    ++p;
                                    if (text[p] == SetUnderline[2])
                                        newFont = new Font(newFont, newFont.Style | FontStyle.Underline);
                                    if (text[p] == ResetUnderline[2])
                                        newFont = new Font(newFont, newFont.Style & ~FontStyle.Underline);
                                    ++p;
                                    // Assigning the font before the run is inserted makes the
                                    // following text take the new style. If the Font constructor
                                    // throws, p stays on the sign, which the run step then inserts
                                    // as text. Bold and italic below follow the same steps.
                                    richTextBox.SelectionFont = newFont;
                                }
                                catch
                                {
                                }
                            }
                        }
                        else if (text[p].ToString().ToLower()[0] == SetBold[1])
                        {  //$b后是加粗格式设定
                            if (text.Length > p + 1)
                            {  //判断标记是否合法
                                try
                                {
                                    ++p;
                                    if (text[p] == SetBold[2])
                                        newFont = new Font(newFont, newFont.Style | FontStyle.Bold);
                                    if (text[p] == ResetBold[2])
                                        newFont = new Font(newFont, newFont.Style & ~FontStyle.Bold);
                                    ++p;
                                    richTextBox.SelectionFont = newFont;
                                }
                                catch
                                {
                                }
                            }
                        }
                        else if (text[p].ToString().ToLower()[0] == SetItalic[1])
                        {  //$i后是倾斜格式设定
                            if (text.Length > p + 1)
                            {  //判断标记是否合法
                                try
                                {
                                    ++p;
                                    if (text[p] == SetItalic[2])
                                        newFont = new Font(newFont, newFont.Style | FontStyle.Italic);
                                    if (text[p] == ResetItalic[2])
                                        newFont = new Font(newFont, newFont.Style & ~FontStyle.Italic);
                                    ++p;
                                    richTextBox.SelectionFont = newFont;
                                }
                                catch
                                {
                                }
                            }
                        }
                        else if (text[p].ToString().ToLower()[0] == SetFontSize[1])
                        {  //$s后是字号设定
                            if (text.Length > p + 1)
                            {  //判断标记是否合法
                                // p moves to the character after the letter. If that character is
                                // not "[", the marker is ignored and the run step inserts text
                                // starting from it.
                                ++p;
                                if (text[p] == '[')
                                {  //字号使用[]括起
                                    if (text.IndexOf(']', p) >= 0)
                                    {  //判断标记后面一定要有]符号
                                        try
                                        {
                                            // Parsing uses the invariant culture, so "." is the
                                            // decimal point on every machine. If it fails, p is
                                            // not moved past "]", so "[...]" is inserted as text.
                                            // Example: "$s[14]Hi" sets 14 pt, then inserts "Hi".
                                            newFont = new Font(newFont.FontFamily ,Convert.ToSingle(text.Substring(p + 1, text.IndexOf(']', p) - p - 1), CultureInfo.InvariantCulture), newFont.Style);
                                            // p lands just after "]", so the run step starts on
                                            // the text that follows the size.
                                            p = text.IndexOf(']', p) + 1;
                                            richTextBox.SelectionFont = newFont;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                        }
                        else if (text[p].ToString().ToLower()[0] == SetFontName[1])
                        {  //$f后是字体名称设定
                            // At least two characters must follow the letter, enough for "[" and
                            // one more; the closing "]" is checked next.
                            if (text.Length >= p + 3)
                            {  //判断标记是否合法
                                ++p;
                                if (text[p] == '[')
                                {  //字体格式名称使用[]括起
                                    if (text.IndexOf(']', p) > 0)
                                    {  //判断标记后面一定要有]符号
                                        try
                                        {
                                            // The name is everything between "[" and the first "]"
                                            // after it. On any exception, p stays on "[", so the
                                            // bracketed text is inserted literally, as for sizes.
                                            newFont = new Font(text.Substring(p + 1, text.IndexOf(']', p) - p - 1), newFont.Size, newFont.Style);
                                            p = text.IndexOf(']', p) + 1;
                                            richTextBox.SelectionFont = newFont;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            //非法标记，什么也不做，继续查找格式设定
                        }
                    }
                }
                // Inserts from p up to the next "$" after p, unless p is on the "$" of a following
                // marker. The second "$" of "$$" and a lone "$" at the end are inserted as is.
                if (p < text.Length && (text[p] != FormatChar[0] || p == text.Length - 1 || text[p - 1] == FormatChar[0]))
                {
                    // Searching from p + 1 keeps the run from ending at p itself when p sits on
                    // the second "$" of "$$". For example, "$$x" inserts "$x".
                    pMax = text.IndexOf(FormatChar, p + 1);
                    if (pMax < 0) pMax = text.Length;
                    richTextBox.SelectedText = text.Substring(p, pMax - p);
                    // p now sits on the next "$" or at the end of the string, which the loop
                    // condition tests.
                    p = pMax;
                }
            }
        }
    }
}
