// TEMPORARY stand-in for Unity UI's RawImage (texture only), until the UI stand-in joins the build.
namespace UnityEngine.UI
{
    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }
}
