/*
 * Runs a drag-and-drop question where items under m_itemGroup are dragged into three squares that
 * each hold at most one item. PrepareView records every item's name and home local position in
 * m_itemList, the squares keep copies of those records, and m_coutItem counts filled squares. Each
 * release starts CheckIsInThePanel, which places the item and sends any previous occupant home.
 * Once three squares are full it locks input and calls CheckAnswer. A right answer goes to
 * AnswerRight; a wrong one clears the squares and sends every item home. m_canTouch gates all
 * input and is off while a drop or check is handled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;

public class Stage132 : BaseStage
{
    public Image m_square01;
    public Image m_square02;
    public Image m_square03;

    public Text m_explainText01;
    public Text m_explainText02;
    public Text m_explainText03;
    public Text m_explainText04;
    public Text m_explainText05;

    /// <summary>
    /// m_canTouch gates all three input handlers. m_isChecking stays true from the third placement
    /// until the wrong-answer callback, so tween callbacks cannot turn touch back on during a
    /// check.
    /// </summary>
    bool m_canTouch = false;
    bool m_isChecking = false;
    public GameObject m_itemGroup;

    /// <summary>
    /// Record of an item's object, name and home local position; square lists hold copies, matched
    /// by gameObject in RemoveFromSquares and by name in FindItem.
    /// </summary>
    private class ItemClass
    {
        public GameObject gameObject;
        public string name;
        public Vector3 position;
    }

    /// <summary>
    /// m_itemList holds every item's home record. Each square list holds at most one entry, because
    /// a drop on an occupied square empties it through GetItem before adding.
    /// </summary>
    ArrayList m_itemList;
    ArrayList m_inSquare01ItemList;
    ArrayList m_inSquare02ItemList;
    ArrayList m_inSquare03ItemList;

    /// <summary>
    /// Count of filled squares; reaching 3 triggers the answer check.
    /// </summary>
    int m_coutItem = 0;


    public override void PrepareView()
    {
        m_itemList = new ArrayList(6);
        m_inSquare01ItemList = new ArrayList(2);
        m_inSquare02ItemList = new ArrayList(2);
        m_inSquare03ItemList = new ArrayList(2);
        m_canTouch = true;

        // Reads the direct children once; home positions are local, which is why returning items
        // use moveLocal.
        for (int i = 0; i < m_itemGroup.transform.childCount; i++)
        {
            ItemClass itemClass = new ItemClass();
            itemClass.gameObject = m_itemGroup.transform.GetChild(i).gameObject;
            itemClass.name = m_itemGroup.transform.GetChild(i).name;
            itemClass.position = m_itemGroup.transform.GetChild(i).GetComponent<RectTransform>().localPosition;
            m_itemList.Add(itemClass);
        }

    }


    public override void StartStage()
    {
        base.StartStage();
    }

    public override void EndStage()
    {
        base.EndStage();
    }

    public void OnSquarePointerDown(BaseEventData baseEventData)
    {
        if (!m_canTouch)
        {
            return;
        }

        PointerEventData pointerEventData = (PointerEventData)baseEventData;
        GameObject pointer = pointerEventData.pointerEnter.transform.gameObject;

        Debug.Log("OnSquarePointerDown 名稱 " + pointer.name);

        // The three panel names map in order to squares 1, 2 and 3. Tapping a filled square sends
        // its item home at full scale and lowers the count; tapping an empty one does nothing.
        if (pointer.name == "Subtrahend Zone Panel")
        {
            if (m_inSquare01ItemList.Count == 0) return;
            m_coutItem--;
            ItemClass item = GetItem(m_inSquare01ItemList);
            item.gameObject.transform.localScale = Vector3.one;
            LeanTween.moveLocal(item.gameObject, item.position, 0.1f).setEase(LeanTweenType.easeInOutSine);
        }
        else if (pointer.name == "Minuend Zone Panel")
        {
            if (m_inSquare02ItemList.Count == 0) return;
            m_coutItem--;
            ItemClass item = GetItem(m_inSquare02ItemList);
            item.gameObject.transform.localScale = Vector3.one;
            LeanTween.moveLocal(item.gameObject, item.position, 0.1f).setEase(LeanTweenType.easeInOutSine);
        }
        else if (pointer.name == "Diffrence Zone Panel")
        {
            if (m_inSquare03ItemList.Count == 0) return;
            m_coutItem--;
            ItemClass item = GetItem(m_inSquare03ItemList);
            item.gameObject.transform.localScale = Vector3.one;
            LeanTween.moveLocal(item.gameObject, item.position, 0.1f).setEase(LeanTweenType.easeInOutSine);
        }
    }


    public void OnDrag(BaseEventData baseEventData)
    {
        if (!m_canTouch)
        {
            return;
        }

        PointerEventData pointerEventData = (PointerEventData)baseEventData;
        Vector2 delta = pointerEventData.delta;
        // The parent of the dragged object is moved, so the drag handler sits on a child of the
        // item; on a 2272-pixel-tall screen the scale factor is 1 and a 10-pixel move shifts it 10
        // units.
        GameObject deltaObj = pointerEventData.pointerDrag.transform.parent.gameObject;

        deltaObj.GetComponent<RectTransform>().anchoredPosition = deltaObj.GetComponent<RectTransform>().anchoredPosition + delta * (2272f / Screen.height);
        // Making it the last sibling draws it above the other items while it is dragged.
        deltaObj.transform.SetAsLastSibling();
    }



    public void OnPointerUp(BaseEventData baseEventData)
    {
        if (!m_canTouch)
        {
            return;
        }

        // Touch stays off until the placement tween finishes or the coroutine reaches its end, so
        // a second release cannot start while this one is handled.
        m_canTouch = false;
        // 殺掉執行中的Coroutine，避免將多個物件丟進同一個格子
        StopCoroutine("CheckIsInThePanel");
        // 執行CheckIsInThePanel()協程
        StartCoroutine("CheckIsInThePanel", baseEventData);
    }

    IEnumerator CheckIsInThePanel(BaseEventData baseEventData)
    {
        PointerEventData pointData = (PointerEventData)baseEventData;
        // Same parent lookup as OnDrag, so moveObj is the whole item and matches m_itemList
        // entries by name.
        GameObject moveObj = pointData.pointerDrag.transform.parent.gameObject;

        // 等到這個frame繪圖結束再繼續往下跑，在IOS裝置上會出現使用者碰到格子後放開黃點有些情況會無法判斷到底有沒有在格子里
        yield return new WaitForEndOfFrame();


        // The squares are tested with separate ifs, not else-if. Removing moveObj from every
        // square first lets an item move between squares without being counted twice. Example:
        // item A in square 1 (count 1) dropped on square 2 lowers the count to 0 on removal, then
        // adding raises it back to 1.
        if (RectTransformUtility.RectangleContainsScreenPoint(m_square01.GetComponent<RectTransform>(), pointData.position, Camera.main))
        {
            RemoveFromSquares(moveObj);
            // If the square is occupied, GetItem takes out its item and clears the list. That item
            // returns to full scale and goes home, and the count drops before the new item's
            // increment, so a swap leaves the count unchanged.
            if (m_inSquare01ItemList.Count > 0)
            {
                m_coutItem--;
                ItemClass reduceItem = GetItem(m_inSquare01ItemList);
                reduceItem.gameObject.transform.localScale = Vector3.one;
                LeanTween.moveLocal(reduceItem.gameObject, reduceItem.position, 0.1f).setEase(LeanTweenType.easeInOutSine);
                AddToArrayList(m_inSquare01ItemList, moveObj);
            }
            else
            {
                AddToArrayList(m_inSquare01ItemList, moveObj);
            }
            m_coutItem++;

            // Placed items shrink to 85 percent; the tween callback restores touch only if no
            // check has started since.
            moveObj.transform.localScale = Vector3.one * 0.85f;
            LeanTween.move(moveObj, m_square01.transform.position, 0.1f).setEase(LeanTweenType.easeInOutSine).setOnComplete(delegate () {

                m_canTouch = !m_isChecking;

            }); ;
        }

        if (RectTransformUtility.RectangleContainsScreenPoint(m_square02.GetComponent<RectTransform>(), pointData.position, Camera.main))
        {
            RemoveFromSquares(moveObj);
            if (m_inSquare02ItemList.Count > 0)
            {
                m_coutItem--;
                ItemClass reduceItem = GetItem(m_inSquare02ItemList);
                reduceItem.gameObject.transform.localScale = Vector3.one;
                LeanTween.moveLocal(reduceItem.gameObject, reduceItem.position, 0.1f).setEase(LeanTweenType.easeInOutSine);
                AddToArrayList(m_inSquare02ItemList, moveObj);
            }
            else
            {
                AddToArrayList(m_inSquare02ItemList, moveObj);
            }


            moveObj.transform.localScale = Vector3.one * 0.85f;
            LeanTween.move(moveObj, m_square02.transform.position, 0.1f).setEase(LeanTweenType.easeInOutSine).setOnComplete(delegate () {

                m_canTouch = !m_isChecking;

            }); ;
            m_coutItem++;

        }

        if (RectTransformUtility.RectangleContainsScreenPoint(m_square03.GetComponent<RectTransform>(), pointData.position, Camera.main))
        {
            RemoveFromSquares(moveObj);
            if (m_inSquare03ItemList.Count > 0)
            {
                m_coutItem--;
                ItemClass reduceItem = GetItem(m_inSquare03ItemList);
                reduceItem.gameObject.transform.localScale = Vector3.one;
                LeanTween.moveLocal(reduceItem.gameObject, reduceItem.position, 0.1f).setEase(LeanTweenType.easeInOutSine);
                AddToArrayList(m_inSquare03ItemList, moveObj);
            }
            else
            {
                AddToArrayList(m_inSquare03ItemList, moveObj);
            }


            moveObj.transform.localScale = Vector3.one * 0.85f;
            LeanTween.move(moveObj, m_square03.transform.position, 0.1f).setEase(LeanTweenType.easeInOutSine).setOnComplete(delegate () {

                m_canTouch = !m_isChecking;

            }); ;
            m_coutItem++;
        }

        // Three filled squares means one item in each. Input is locked and m_isChecking set before
        // checking, so the placement tween callbacks leave touch off.
        if (m_coutItem >= 3)
        {
            m_canTouch = false;
            m_isChecking = true;
            Debug.Log("三個都在格子裡了");
            if (CheckAnswer())
            {
                // On success, with one item in square 1, a Bow Tie there is moved to square 2 and
                // a Rain in square 2 to square 1; the lists themselves are not updated.
                foreach (ItemClass item in m_inSquare01ItemList)
                {
                    if (m_inSquare01ItemList.Count == 1)
                    {
                        if (item.name == "Bow Tie Image")
                        {
                            LeanTween.move(item.gameObject, m_square02.transform.position, 0.1f).setEase(LeanTweenType.easeInOutSine);
                        }
                    }
                }
                foreach (ItemClass item in m_inSquare02ItemList)
                {
                    if (m_inSquare01ItemList.Count == 1)
                    {
                        if (item.name == "Rain Image")
                        {
                            LeanTween.move(item.gameObject, m_square01.transform.position, 0.1f).setEase(LeanTweenType.easeInOutSine);
                        }
                    }
                }
                AnswerRight();
            }
            else
            {
                // The lists and count are cleared at once, then after half a second every item
                // tweens home. The delegate passed to AnswerWrong is what clears m_isChecking and
                // restores touch.
                m_coutItem = 0;
                m_inSquare01ItemList.Clear();
                m_inSquare02ItemList.Clear();
                m_inSquare03ItemList.Clear();
                yield return new WaitForSeconds(0.5f);
                foreach (ItemClass item in m_itemList)
                {
                    LeanTween.moveLocal(item.gameObject, item.position, 0.1f).setEase(LeanTweenType.easeInOutSine);
                }
                AnswerWrong(delegate () {
                    m_isChecking = false;
                    m_canTouch = true;
                });

            }
        }
        yield return new WaitForSeconds(0.1f); // 某種程度的限速
        Debug.Log("END CheckIsInThePanel");
        // When no check is running, touch comes back here even if the drop missed every square and
        // no tween callback fires.
        m_canTouch = !m_isChecking;
    }

    /// <summary>
    /// Returns true only if squares 1 and 2 each hold Rain or Bow Tie and square 3 holds Rainbow,
    /// with every per-item test also gated on square 1 holding exactly one entry. Example: Rain,
    /// Bow Tie, Rainbow gives true; Rainbow, Rain, Bow Tie gives false.
    /// </summary>
    bool CheckAnswer()
    {
        bool isAnswer = false;

        bool isSquare01Right = false;
        bool isSquare02Right = false;
        bool isSquare03Right = false;

        foreach (ItemClass item in m_inSquare01ItemList)
        {
            if (m_inSquare01ItemList.Count == 1)
            {
                if (item.name == "Rain Image" || item.name == "Bow Tie Image")
                {
                    isSquare01Right = true;
                }

            }
        }

        foreach (ItemClass item in m_inSquare02ItemList)
        {
            if (m_inSquare01ItemList.Count == 1)
            {
                if (item.name == "Rain Image" || item.name == "Bow Tie Image")
                {
                    isSquare02Right = true;

                }

            }
        }

        foreach (ItemClass item in m_inSquare03ItemList)
        {
            if (m_inSquare01ItemList.Count == 1)
            {
                if (item.name == "Rainbow Image")
                {
                    isSquare03Right = true;
                }

            }
        }

        if (isSquare01Right && isSquare02Right && isSquare03Right)
        {
            isAnswer = true;
        }

        return isAnswer;
    }


    /// <summary>
    /// Fades the five explanation texts to full alpha over 0.3 s; texts 4 and 5 start 0.5 s later.
    /// </summary>
    public override void ShowExplain()
    {
        LeanTween.textAlpha(m_explainText01.GetComponent<RectTransform>(), 1, 0.3f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.textAlpha(m_explainText02.GetComponent<RectTransform>(), 1, 0.3f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.textAlpha(m_explainText03.GetComponent<RectTransform>(), 1, 0.3f).setEase(LeanTweenType.easeInOutSine);

        LeanTween.textAlpha(m_explainText04.GetComponent<RectTransform>(), 1, 0.3f).setEase(LeanTweenType.easeInOutSine).setDelay(0.5f);

        LeanTween.textAlpha(m_explainText05.GetComponent<RectTransform>(), 1, 0.3f).setEase(LeanTweenType.easeInOutSine).setDelay(0.5f);
    }

    /// <summary>
    /// Stores a copy of the item's m_itemList record, so the home position comes from PrepareView;
    /// if no name matches, the stored fields keep their default values.
    /// </summary>
    void AddToArrayList(ArrayList list, GameObject obj)
    {
        ItemClass item = new ItemClass();
        item.gameObject = FindItem(obj).gameObject;
        item.name = FindItem(obj).name;
        item.position = FindItem(obj).position;
        list.Add(item);
    }

    /// <summary>
    /// Removes every entry whose object is obj from all three squares, walking backwards so
    /// RemoveAt skips nothing, and lowers the count once per removed entry.
    /// </summary>
    private void RemoveFromSquares(GameObject obj)
    {
        ArrayList[] lists = { m_inSquare01ItemList, m_inSquare02ItemList, m_inSquare03ItemList };
        foreach (ArrayList list in lists)
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (((ItemClass)list[i]).gameObject == obj)
                {
                    list.RemoveAt(i);
                    m_coutItem--;
                }
            }
        }
    }

    /// <summary>
    /// Returns a copy of the last entry and empties the list; with one entry per square that is the
    /// square's only item. On an empty list the record's object is null, so callers check Count
    /// first.
    /// </summary>
    ItemClass GetItem(ArrayList list)
    {
        ItemClass item = new ItemClass();
        foreach (ItemClass obj in list)
        {
            item.gameObject = obj.gameObject;
            item.name = obj.name;
            item.position = obj.position;
        }
        list.Clear();
        Debug.Log("GetItem " + list.Count);
        return item;
    }

    /// <summary>
    /// Finds an item's home record by GameObject name; if names repeat the last match wins, and no
    /// match returns a record with default fields.
    /// </summary>
    ItemClass FindItem(GameObject obj)
    {
        ItemClass item = new ItemClass();
        foreach (ItemClass entry in m_itemList)
        {
            if (obj.name == entry.name)
            {
                item.gameObject = entry.gameObject;
                item.name = entry.name;
                item.position = entry.position;
            }
        }
        return item;
    }
}
