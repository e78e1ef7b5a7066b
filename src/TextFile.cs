/*
 * Declares a partial class holding one static word list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class TextFile
{
    /// <summary>
    /// Static, so all instances share this single list.
    /// </summary>
    public static List<string> Words = new List<string>();

    public TextFile()
    {
        
    }
}
