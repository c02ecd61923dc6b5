// The flight-path editor's scene, as the host builds it.
public static class EditorScene
{
    public static void Build()
    {
    }
}
