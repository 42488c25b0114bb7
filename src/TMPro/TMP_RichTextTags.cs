/*
 * Small value types and enums for TMPro text handling: units and kinds of tag values, masking
 * modes, a tag's span within a string, page bounds and line metrics, and the link from a sprite to
 * its character and vertex.
 */
using UnityEngine;

namespace TMPro
{
    public enum TagUnits { Pixels = 0, FontUnits = 1, Percentage = 2 }
    /// <summary>
    /// The non-zero values 1, 2 and 4 are distinct powers of two.
    /// </summary>
    public enum TagType { None = 0, NumericalValue = 1, StringValue = 2, ColorValue = 4 }
    public enum MaskingTypes { MaskOff = 0, MaskHard = 1, MaskSoft = 2 }
    public enum MaskingOffsetMode { Percentage = 0, Pixel = 1 }


    public struct TagAttribute
    {
        public int startIndex;
        public int length;
        public int hashCode;
    }


    /// <summary>
    /// Structure which hold information about Pages
    /// </summary>
    public struct TMP_PageInfo
    {
        public int firstCharacterIndex;
        public int lastCharacterIndex;
        public float ascender;
        public float baseLine;
        public float descender;
    }


    public enum TMP_TextElementType { Character, Sprite }


    public struct TMP_SpriteInfo
    {
        public int spriteIndex;
        public int characterIndex;
        public int vertexIndex;
    }


    public enum Compute_DistanceTransform_EventTypes { Processing, Completed }
}
