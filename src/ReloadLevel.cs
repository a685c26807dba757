/*
 * Scene and pause controls for UI buttons: reload the active scene, advance by build index, load a
 * scene by name, or toggle pause.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReloadLevel : MonoBehaviour
{
	bool paused;

	public void Reload(){
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void NextLevel(){
		// After the last scene in the build settings, this wraps back to scene 0.
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex + 1 >= SceneManager.sceneCountInBuildSettings ? 0 : SceneManager.GetActiveScene().buildIndex+1);
	}

	public void PauseGame(){
		paused = !paused;
		// A timeScale of 0 stops all Time.deltaTime-driven motion until the next toggle.
		Time.timeScale = paused ? 0 : 1;
	}

	public void LoadLevel(string name)
	{
		SceneManager.LoadScene(name);
	}
}
