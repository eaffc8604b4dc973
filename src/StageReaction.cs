/*
 * Plays a short click pulse on a UI object through a throwaway helper GameObject. New creates the
 * helper and records the target's current scale, and SetOnClickFinish stores a callback. OnClick
 * starts the OnClickItem coroutine, which scales the target to 1.2 times and back over 0.2 s,
 * invokes the callback and destroys the helper. A static dictionary tracks running pulses, so a
 * new click on the same object stops the old one first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 關卡互動類
/// </summary>
public class StageReaction : MonoBehaviour
{
    public delegate void ReactionCallback();

    /// <summary>
    /// 互動的物件
    /// </summary>
    private GameObject obj;
    /// <summary>
    /// 物件原大小
    /// </summary>
    private Vector3 localScale;

    private static Dictionary<StageReaction, Coroutine> Coroutines = new Dictionary<StageReaction, Coroutine>();

    /// <summary>
    /// 互動完成後的 CallBack
    /// </summary>
    private ReactionCallback ClickCallback;

    /// <summary>
    /// 新互動指令
    /// </summary>
    public static StageReaction New(GameObject obj)
    {
        //建立一個遊戲物件，並添加StageReaction Script
        var stageReaction = new GameObject().AddComponent<StageReaction>();
        stageReaction.gameObject.name = "ItemReaction_" + obj.name;
        stageReaction.obj = obj;
        stageReaction.localScale = obj.GetComponent<RectTransform>().localScale;
        return stageReaction;
    }

    /// <summary>
    /// 當點擊物件
    /// </summary>
    public StageReaction OnClick()
    {
        foreach (KeyValuePair<StageReaction,Coroutine> coroutine in Coroutines)
        {
            if (coroutine.Key.obj == obj)
            {
                coroutine.Key.StopCoroutine(coroutine.Value);
                // Taking the old helper's recorded scale keeps the pulse from starting at a
                // mid-animation size; the break is required because the dictionary was modified
                // inside the foreach.
                localScale = coroutine.Key.localScale;
                Coroutines.Remove(coroutine.Key);
                Destroy(coroutine.Key.gameObject);
                break;
            }
        }

        Coroutines.Add(this,StartCoroutine("OnClickItem"));
        return this;

    }

    /// <summary>
    /// 設置完成後的 CallBack
    /// </summary>
    public StageReaction SetOnClickFinish(ReactionCallback reactionCallback)
    {
        this.ClickCallback = reactionCallback;
        return this;
    }

    /// <summary>
    /// 點擊物件後的視覺
    /// </summary>
    private IEnumerator OnClickItem()
    {
        obj.GetComponent<RectTransform>().localScale = localScale;
        LeanTween.scale(obj.GetComponent<RectTransform>(), localScale * 1.2f, 0.1f);
        yield return new WaitForSeconds(0.1f);
        LeanTween.scale(obj.GetComponent<RectTransform>(), localScale, 0.1f);
        yield return new WaitForSeconds(0.1f);

        if (ClickCallback != null) ClickCallback.Invoke();
        Coroutines.Remove(this);
        Destroy(this.gameObject);
    }
}
