// Stand-in for Unity's UI (UnityEngine.UI): a text's string.
namespace UnityEngine.UI;

public class Text : Behaviour
{
    public string text;
}
