/*
 * Tags a flag image with the SystemLanguage that P5_UI applies when that flag is clicked.
 */
using UnityEngine;

public class FlagHelper : MonoBehaviour
{
    public SystemLanguage lang;
}
