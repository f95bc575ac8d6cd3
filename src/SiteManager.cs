/*
 * Component with two private integer settings and an empty Init.
 */
using Unity.VisualScripting;
using UnityEngine;

public class SiteManager : MonoBehaviour
{
    private int grassValue = 20;
    private int mapMaxSize = 10;

    public void Init()
    {

    }
}
