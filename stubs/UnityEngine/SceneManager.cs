// Stands in for the Unity engine: scenes by build index.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex;
}

public static class SceneManager
{
    static int index;

    public static void LoadScene(int sceneBuildIndex) => index = sceneBuildIndex;

    public static Scene GetActiveScene() => new Scene { buildIndex = index };
}
