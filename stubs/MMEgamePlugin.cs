// Stand-in for MMEgamePlugin, the China Mobile carrier billing SDK. Nothing is ever paid: Pay
// accepts the request and answers RESULT.FAIL through the callback at the next frame, as the
// SDK answers after its own dialog. Only a test may set TestAnswer (EngineHost.Reset puts it back).
using UnityEngine;

public static class MMEgamePlugin
{
	public enum RESULT
	{
		NONE, FAIL, SUCCESS
	}

	public delegate void PayCallback(int state, string payName);

	// For tests only: the answer Pay gives. Nothing else sets it.
	public static RESULT TestAnswer = RESULT.FAIL;

	public static void init() => Debug.Log("[billing] init");

	public static bool Pay(string payCode, bool arg1, bool arg2, PayCallback cb)
	{
		RESULT answer = TestAnswer;
		Debug.Log("[billing] Pay " + payCode + " -> " + answer);
		EngineHost.nextFrame.Add(() => cb?.Invoke((int)answer, payCode));
		return true;
	}

	public static int getSIMType() => 1;

	public static bool[] GetisMusicEnabled() => new bool[] { true, true };

	public static int GetProvider() => 0;

	public static void bd_pause() => Debug.Log("[billing] bd_pause");

	public static void callExit()
	{
		Debug.Log("[billing] callExit");
		Application.Quit();
	}
}
