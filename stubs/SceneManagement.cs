// Stand-in for Unity's scenes, beside UnityEngine.cs.
namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name);

    public static class SceneManager
    {
        static Scene active;

        /// <summary>
        /// Switches the active scene at once, unlike Unity, which finishes a load in the next
        /// frame.
        /// </summary>
        public static void LoadScene(string name) => active = new(name);
        public static Scene GetActiveScene() => active;
    }
}
