/*
 * Saves a screenshot each time the capture key is pressed, naming files with a prefix and a
 * running counter. It can also show a toast that fades in, stays on screen, then fades out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ScreenshotController : MonoBehaviour
{
     [SerializeField]
     private bool _showToast;
     [SerializeField]
     private CanvasGroup _canvasGroup;
     [SerializeField]
     private Image _bgImage;
     [SerializeField]
     private Text _toastText;
 
     //Screenshot capture
     int counter = 0;
     [SerializeField]
     private string nameOfImageStartsWith = string.Empty;
     [SerializeField]
     private KeyCode keyToCapture = KeyCode.F;
     //Fade In/Out settings
     [SerializeField]
     private float _toastInTime = 1;
     [SerializeField]
     private float _toastOnScreenTime = 1;
     [SerializeField]
     private float _toastOutTime = 1;
 
     void Start()
     {
         //Hide toast object 
         _bgImage.gameObject.SetActive(false);
     }
 
     private void Update()
     {
         if (Input.GetKeyDown(keyToCapture))
         {
             // counter++ yields the old value, so the first file ends in _0.png and the next in
             // _1.png. The counter starts at 0 again each time the component is created.
             string captureName = nameOfImageStartsWith + "_" + (counter++) + ".png";
             ScreenCapture.CaptureScreenshot(captureName);
 
             if (_showToast)
             {
                 // Stopping the running toast before starting a new one keeps two fades from
                 // changing the same alpha at once.
                 StopAllCoroutines();
                 StartCoroutine(toastShowIE(captureName));
             }
 
             Debug.Log("File " + captureName + " saved!");
         }
     }

    IEnumerator toastShowIE(string currentToastText)
    {
        _canvasGroup.alpha = 0;
        _bgImage.gameObject.SetActive(true);
        _toastText.text = "File " + currentToastText + " saved!";


        while (true)
        {
            yield return null;
            // Alpha rises by frame time × _toastInTime, so the field works as a rate: 1 fades in
            // over one second and 2 over half a second. Fade-out works the same way with
            // _toastOutTime.
            _canvasGroup.alpha += (Time.deltaTime * _toastInTime);

            if (_canvasGroup.alpha >= 1)
            {
                _canvasGroup.alpha = 1;
                break;
            }
        }

        //Wait for onScreen time
        yield return new WaitForSeconds(_toastOnScreenTime);

        //FadeOut
        while (true)
        {
            yield return null;
            _canvasGroup.alpha -= (Time.deltaTime * _toastOutTime);

            if (_canvasGroup.alpha <= 0)
            {
                _canvasGroup.alpha = 0;
                break;
            }
        }
    }
}
