/*
 * Opens a web view on the tweet page when the object starts.
 */
using UnityEngine;

public class TweetManager : MonoBehaviour
{
	void Start ()
	{
		WebView.open ("http://app.dx.example/dx/tweet/?id=", null, 1L);
	}
}
