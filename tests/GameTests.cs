using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {

	[Fact]
	public void CameraSetupCyclesTheSavedCameraValue () {
		var ui = new GameObject ("UIManager").AddComponent<UIManager> ();
		PlayerPrefs.SetInt ("CameraValue", 1);
		foreach (int next in new [] { 2, 3, 4, 1 }) {
			ui.CameraSetup ();
			Assert.Equal (next, PlayerPrefs.GetInt ("CameraValue"));
		}
	}
}
