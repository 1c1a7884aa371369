/*
 * Declares a scene type that adds nothing to AbstractScene beyond an empty constructor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Cool
{
    public class LobbyScene : AbstractScene
    {
        public LobbyScene()
        {
        }
    }
}
