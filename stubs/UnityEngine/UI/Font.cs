// Stand-in for Unity's fonts (UnityEngine.Font, CharacterInfo, FontStyle): a plain font whose glyph advances
// are computed from the character's class, size and style (full width for CJK, narrower for Latin text).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

    public struct CharacterInfo
    {
        public int index;
        public int size;
        public FontStyle style;
        public int advance;
    }

    public sealed class Font : Object
    {
        public int fontSize = 14;
        readonly HashSet<string> m_Requested = new HashSet<string>();

        /// <summary>
        /// Unlike Unity, which uses the named OS font, this stub only records the name and size,
        /// and advances come from the fixed ratios below.
        /// </summary>
        public static Font CreateDynamicFontFromOSFont(string fontname, int size)
        {
            return new Font { name = fontname, fontSize = size };
        }

        public void RequestCharactersInTexture(string characters) { RequestCharactersInTexture(characters, 0, FontStyle.Normal); }
        public void RequestCharactersInTexture(string characters, int size) { RequestCharactersInTexture(characters, size, FontStyle.Normal); }
        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
            foreach (char ch in characters) m_Requested.Add(Key(ch, size, style));
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info) { return GetCharacterInfo(ch, out info, 0, FontStyle.Normal); }
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) { return GetCharacterInfo(ch, out info, size, FontStyle.Normal); }
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            info = new CharacterInfo();
            if (!m_Requested.Contains(Key(ch, size, style))) return false;
            info.index = ch;
            info.size = size;
            info.style = style;
            info.advance = Mathf.RoundToInt(Advance(ch, size, style));
            return true;
        }

        string Key(char ch, int size, FontStyle style) { return ch + ":" + (size == 0 ? fontSize : size) + ":" + style; }

        internal float Advance(char ch, int size, FontStyle style)
        {
            float em = size == 0 ? fontSize : size;
            float w;
            if (ch >= 0x2E80) w = 1f;
            else if (ch == ' ') w = 0.3f;
            else if (char.IsUpper(ch)) w = 0.65f;
            else if (char.IsLetterOrDigit(ch)) w = 0.55f;
            else w = 0.35f;
            if (style == FontStyle.Bold || style == FontStyle.BoldAndItalic) w *= 1.1f;
            return em * w;
        }
    }
}
