/*
 * Offers a save method with an empty body and a coroutine that yields one frame.
 */
using System.Collections;
using UnityEngine;

public class ClearManager : MonoBehaviour
{
    public void StageSave()
    {
        
    }

    public IEnumerator ServerSend()
    {
        yield return null;
    }


}
