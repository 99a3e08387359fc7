// Stand-in for the Unity engine's uGUI text (not Unity itself): the text it shows.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}
}
