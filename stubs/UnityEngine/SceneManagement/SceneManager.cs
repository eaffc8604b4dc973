// Stand-in for Unity's SceneManager and AsyncOperation, written for this project. No engine scene is
// loaded: the load finishes at once and is done as soon as scene activation is allowed.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Debug.Log("LoadSceneAsync: " + sceneBuildIndex);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : CustomYieldInstruction
    {
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone => allowSceneActivation;
        public override bool keepWaiting => !isDone;
    }
}
