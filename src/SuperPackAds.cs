/*
 * Switches between an overlay held in the first child and the main view. Show enables the overlay
 * and disables the main canvas, camera and listener, and a coroutine in Close reverses this after
 * 0.1 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SuperPackAds : MonoBehaviour
{
    public static SuperPackAds Instance;
    public GameObject MainCanvas;
    public Camera MainCamera;
    private void Awake()
    {
        Instance = this;
    }
    
    public void Close()
    {
        StartCoroutine(Closer());
    }

    private IEnumerator Closer()
    {
        yield return new WaitForSeconds(0.1f);
        
       
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        MainCanvas.SetActive(true);
        MainCamera.enabled = true;
        // Unity expects only one active AudioListener in a scene, so it is toggled together with
        // the camera.
        MainCamera.GetComponent<AudioListener>().enabled = true;
        yield break;
    }

    public void Show()
    {
        
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        MainCanvas.SetActive(false);
        MainCamera.enabled = false;
        MainCamera.GetComponent<AudioListener>().enabled = false;
    }
}
