/*
 * Holds a title, help text and message type, with a context menu item that clears Locked.
 */
using UnityEngine;

public class CFX_InspectorHelp : MonoBehaviour
{
    public string Title;
    public string HelpText;
    public bool Locked = false;
    public int MsgType = 0;

    [ContextMenu("Unlock editing")]
    void Unlock()
    {
        Locked = false;
    }
}
