// Stand-in for Unity's UnityEngine.Sprites.DataUtility (a sprite's UVs and padding within its texture) and
// for the UnityEngine.SocialPlatforms namespace, which the files only name in using lines.
namespace UnityEngine.Sprites
{
    public static class DataUtility
    {
        // The sprite's rect in its texture as UVs (xMin, yMin, xMax, yMax).
        public static Vector4 GetOuterUV(Sprite sprite)
        {
            return ToUV(sprite, sprite.rect.xMin, sprite.rect.yMin, sprite.rect.xMax, sprite.rect.yMax);
        }

        // The same rect inset by the sprite's border (left, bottom, right, top).
        public static Vector4 GetInnerUV(Sprite sprite)
        {
            Rect r = sprite.rect;
            Vector4 b = sprite.border;
            return ToUV(sprite, r.xMin + b.x, r.yMin + b.y, r.xMax - b.z, r.yMax - b.w);
        }

        // Sprites are not packed tight here, so no transparent edge is trimmed.
        public static Vector4 GetPadding(Sprite sprite)
        {
            return Vector4.zero;
        }

        static Vector4 ToUV(Sprite sprite, float x0, float y0, float x1, float y1)
        {
            float w = sprite.texture != null && sprite.texture.width > 0 ? sprite.texture.width : sprite.rect.width;
            float h = sprite.texture != null && sprite.texture.height > 0 ? sprite.texture.height : sprite.rect.height;
            return new Vector4(x0 / w, y0 / h, x1 / w, y1 / h);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope { Today = 0, Week = 1, AllTime = 2 }
}
