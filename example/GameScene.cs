// The game's scene, as the host builds it: the UI root and the start component, which runs the Lua script.
public static class GameScene
{
    public static void Build(string script)
    {
    }
}
