/*
 * Routes each frame's touches to registered ITouchEvent targets and remembers, per finger id,
 * which target a touch began on. Targets join and leave a shared static list through
 * addToTouchables and removeFromTouchables, and adding keeps that list sorted by depth. Update
 * refreshes the rectangles of active targets, hit-tests every touch against the list and sends
 * began, moved and ended callbacks. A frame counter stamps each selection it refreshes, so a
 * selection whose finger disappears without an Ended phase is ended and dropped two frames later.
 */
using UnityEngine;
using System.Collections.Generic;

// Touchを管理して、前後関係を知る
public class TouchEventManager : MonoBehaviour {
    /// <summary>
    /// Holds the last instance whose Awake ran.
    /// </summary>
    public static TouchEventManager instance = null;

    public static bool displayTouchDebugAreas = false;
    /// <summary>
    /// Frame counter compared with each selected target's generation stamp to find stale
    /// selections.
    /// </summary>
    private static int _generation = 0;

    public static List<ITouchEvent> touchableSprites {
        get { return _touchableSprites; }
    }
    public static List<ITouchEvent> _touchableSprites = new List<ITouchEvent>();

    // シーン上でTouchされているSpriteのディクショナリ
    private static Dictionary<int, ITouchEvent> _spriteSelected;

    public static bool useOutsideTouchControl = false; // 外部からTouch管理を制御するか

    protected void Awake() {
        instance = this;
        _spriteSelected = new Dictionary<int, ITouchEvent>();
    }

    // Touchをハンドリングしてイベントを呼び出す, タッチが外から渡されている際は何もしない
    protected void Update() {
        // While outside control is on, the counter does not advance either, so no selection ages
        // and none is swept.
        if (useOutsideTouchControl) return;

        _generation++;

        if (0 < Input.touchCount) {
            // Rectangles are recomputed only on frames that have at least one touch, and before
            // any hit test reads them.
            InitTouchArea();
            for (int i = 0; i < Input.touchCount; i++) {
                // iPhone固有処理
                lookAtTouch(Input.GetTouch(i));
            }
        }

        // Keys are collected first because removing from a Dictionary while enumerating it throws.
        List<int> deleteList = new List<int>();
        foreach (KeyValuePair<int, ITouchEvent> pair in _spriteSelected) {
            // A selection not refreshed for two frames is swept.
            if (pair.Value.generation + 2 <= _generation) {
                // The target gets a default Touch, a zero position and false, the same flag used
                // when a finger slides off it. Example: stamped at generation 5, it is swept once
                // the counter reaches 7.
                pair.Value.OnTouchEnded(new Touch(), new Vector2(0, 0), false);
                deleteList.Add(pair.Key);
            }
        }

        foreach (int key in deleteList) {
            _spriteSelected.Remove(key);
        }
    }

    /// <summary>
    /// シーン上のTouchableClickAreaを削除
    /// </summary>
    /// <param name="touchable"></param>
    public static void removeFromTouchables(ITouchEvent touchable) {
        Rect frame;
        bool flag = false;
        foreach (ITouchEvent touchEvent in _touchableSprites) {
            if (touchEvent == touchable) {
                flag = true;
            }
        }
        // OnTouchInit is called only when the item was in the list; List.Remove drops just its
        // first occurrence.
        if (flag) {
            _touchableSprites.Remove(touchable);
            touchable.OnTouchInit();
        }

        for (int i = 0; i < _touchableSprites.Count; i++) {
            frame = _touchableSprites[i].touchFrame;
        }
    }

    /// <summary>
    /// TouchableClickAreaを追加
    /// </summary>
    /// <param name="touchable"></param>
    public static void addToTouchables(ITouchEvent touchable) {
        Rect frame;
        bool flag = false;
        foreach (ITouchEvent touchEvent in _touchableSprites) {
            if (touchEvent == touchable) {
                flag = true;
            }
        }

        // OnTouchInit runs only on first registration; adding an item already present only
        // re-sorts the list.
        if (!flag) {
            _touchableSprites.Add(touchable);
            touchable.OnTouchInit();
        }

        // Ascending depth order carries into getButtonForScreenPositions, so the lowest-depth hit
        // is element 0, the one a Began touch selects. Depths 3 and 1 end up ordered 1, 3.
        _touchableSprites.Sort((ITouchEvent x, ITouchEvent y) => {
            return System.Math.Sign(x.depth - y.depth);
        });

        frame = touchable.touchFrame;
    }

    // 領域情報を計算
    void InitTouchArea() {
        int i = 0;
        int iend = _touchableSprites.Count;

        for (; i < iend; i++) {
            if (_touchableSprites[i].activeEvent) _touchableSprites[i].transformRect();
        }
    }
    // iPhone専用Touch解析
    void lookAtTouch(Touch touch) {
        Vector2 pos = new Vector2(touch.position.x, touch.position.y);
        var listTouchSprite = getButtonForScreenPositions(pos);

        // Touch Phase
        if (touch.phase == TouchPhase.Began) {
            // タッチされているか、調べる
            if (listTouchSprite.Count > 0) {
                // An existing entry for this finger is overwritten without OnTouchEnded being
                // called on the old target.
                if (_spriteSelected.ContainsKey(touch.fingerId)) {
                    _spriteSelected[touch.fingerId] = listTouchSprite[0];
                } else {
                    _spriteSelected.Add(touch.fingerId, listTouchSprite[0]);
                }
                _spriteSelected[touch.fingerId].generation = _generation;
                listTouchSprite[0].OnTouchBegan(touch, pos);
            } else if (_spriteSelected.ContainsKey(touch.fingerId)) {
                _spriteSelected.Remove(touch.fingerId);
            }
        }
        // Move
        else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) { // Stationaryも持っていないと消えてしまう
            bool flag = true;
            // The touch stays with its target only while that target is among the hits under the
            // finger; sliding off ends it with false and forgets it, and sliding back on does not
            // reselect it.
            foreach (ITouchEvent touchSprite in listTouchSprite) {
                if (touchSprite != null && _spriteSelected.ContainsKey(touch.fingerId) && _spriteSelected[touch.fingerId] == touchSprite) {
                    _spriteSelected[touch.fingerId].generation = _generation;
                    _spriteSelected[touch.fingerId].OnTouchMoved(touch, pos);
                    flag = false;
                    break;
                }
            }
            if (flag) {
                if (_spriteSelected.ContainsKey(touch.fingerId)) {
                    _spriteSelected[touch.fingerId].OnTouchEnded(touch, pos, false);
                    _spriteSelected.Remove(touch.fingerId);
                }
            }
        }
        // Ended and Canceled
        else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
            bool flag = true;
            // Release over the selected target reports true, release elsewhere reports false;
            // either way the finger's entry is removed.
            foreach (ITouchEvent touchSprite in listTouchSprite) {
                if (touchSprite != null && _spriteSelected.ContainsKey(touch.fingerId) && _spriteSelected[touch.fingerId] == touchSprite) {
                    _spriteSelected[touch.fingerId].OnTouchEnded(touch, pos, true);
                    _spriteSelected.Remove(touch.fingerId);
                    flag = false;
                    break;
                }
            }
            if (flag) {
                if (_spriteSelected.ContainsKey(touch.fingerId)) {
                    _spriteSelected[touch.fingerId].OnTouchEnded(touch, pos, false);
                    _spriteSelected.Remove(touch.fingerId);
                }
            }
        }
    }

    /// <summary>
    /// touchPositionで指定した座標上のイベントリストを取得
    /// </summary>
    /// <param name="touchPosition"></param>
    /// <returns></returns>
    List<ITouchEvent> getButtonForScreenPositions(Vector2 touchPosition) {
        List<ITouchEvent> list = new List<ITouchEvent>();
        int i = 0;
        int iend = _touchableSprites.Count;

        for (; i < iend; i++) {
            // Inactive targets are skipped, and hits keep the list's depth order.
            if (_touchableSprites[i].activeEvent && _touchableSprites[i].hitTest(touchPosition)) list.Add(_touchableSprites[i]);
        }

        return list;
    }
}
