/*
 * Asks Unity for 16 frames per second, saves chunks when destroyed and then raises the shared
 * ShouldStop flag, which Update polls each frame to quit the application.
 */
using MigblockServer;
using UnityEngine;


public class QuitInterfacer : MonoBehaviour
{
    void Start() { Application.targetFrameRate = 16; }

    private void OnDestroy()
    {
        Logging.Log("QuitInerfacer", "Saving Chunks");
        MigblockServer.ChunkCache.ChunkManager.RunSave();
        GlobalRuntimeValues.ShouldStop = true;
    }

    private void Update()
    {
        if (GlobalRuntimeValues.ShouldStop)
        {
            Debug.Log("ASDASDASD: Quiting");
            // Application.Quit has no effect while running inside the Unity editor.
            Application.Quit();
        }
    }
}
