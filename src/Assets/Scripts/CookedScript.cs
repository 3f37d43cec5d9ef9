/*
 * Runs the cook timer for an item sitting in a pan. A coroutine started in Start swaps the raw
 * model for the fried one after GameManager's cookTime. After burnTime more, it either keeps the
 * item fried (auto-stop) or swaps to the burnt model and may trash it automatically. The drag
 * scripts read the isReady and isBurn flags set here to allow pickup and to choose between plate
 * and trash, and their drag start calls StopCooking to end the timer.
 */
using UnityEngine;
using System.Collections;

public class CookedScript : MonoBehaviour
{
    public int CookingTime;
    public GameObject rawEgg;
    public GameObject fryEgg;
    public GameObject burnEgg;
    /// <summary>
    /// Both flags start false; isReady turns true once the item is fried and isBurn only after the
    /// burn wait, and neither is ever reset here.
    /// </summary>
    public bool isReady;
    public bool isBurn;

    // Use this for initialization
    void Start()
    {
        StartCoroutine("Cook");
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Stops every coroutine on this component, including a pending auto-trash, so a held item can
    /// neither burn nor be trashed.
    /// </summary>
    public void StopCooking()
    {
        StopAllCoroutines();
    }

    IEnumerator Cook()
    {	

        // Hot tutorial needed
		if(GameManager.instance.levelNo == 2 && PlayerPrefs.GetInt("cookingtut", 0) == 0){
            // During the level 2 cooking tutorial the egg is ready after 0.4 seconds and this
            // branch ends with no burn wait, so it cannot burn.
            yield return new WaitForSeconds(0.4f);
            NGUITools.AddChild(gameObject, GameManager.instance.cookedText);
            AudioSource.PlayClipAtPoint(GameManager.instance.cookedClip, Vector3.one);
            Debug.Log("is ready");
            rawEgg.SetActive(false);
            fryEgg.SetActive(true);
            isReady = true;    
        }else{
            yield return new WaitForSeconds(GameManager.instance.cookTime);
            GameObject cookedLabel = NGUITools.AddChild(gameObject, GameManager.instance.cookedText);
            AudioSource.PlayClipAtPoint(GameManager.instance.cookedClip, Vector3.one);
            Debug.Log("is ready");
            rawEgg.SetActive(false);
            fryEgg.SetActive(true);
            isReady = true;
            // Reached only if nothing called StopCooking during the cook and burn waits.
            yield return new WaitForSeconds(GameManager.instance.burnTime);
            if (GameManager.instance.isAutoStopActivated)
            {
                NGUITools.AddChild(gameObject, GameManager.instance.autoStopText);
                StopCoroutine(Cook());
                NGUITools.Destroy(cookedLabel);
            }
            else
            {
                NGUITools.AddChild(gameObject, GameManager.instance.burnedText);
                NGUITools.Destroy(cookedLabel);
                AudioSource.PlayClipAtPoint(GameManager.instance.overCookedClip, transform.position);
                Debug.Log("burned");
                fryEgg.SetActive(false);
                burnEgg.SetActive(true);
                isBurn = true;
                if (GameManager.instance.isAutoTrashActivated)
                {
                    StartCoroutine(autoTrashEnabled());
                }
            }
        }
    }

    IEnumerator autoTrashEnabled()
    {
        yield return new WaitForSeconds(0.3f);
        NGUITools.AddChild(gameObject, GameManager.instance.autoTrashText);
        yield return new WaitForSeconds(0.3f);
        // The pan reference lives on whichever drag script the object carries, chosen by its name;
        // freeing the pan lets it take a new item.
        if (name.Contains("CookedEgg"))
        {
            GetComponent<DragAndDropItemCooked>().lastUsedPan.isEmpty = true;
        }
        else
        {
            GetComponent<DragAndDropItemCookedExtras>().lastUsedPan.isEmpty = true;
        }
        GameManager.instance.moveItemToTrash(gameObject);
    }
}
