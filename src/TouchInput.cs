/*
 * Turns pointer input on a UI element into a virtual joystick value stored in delta. Press and
 * drag move the knob image to the pointer, kept within Limit of its starting screen position. That
 * range is a square when BoxMode is set and a circle otherwise. After release, Update slides the
 * knob back 5 units per frame. Each knob move recomputes delta per axis: the offset divided by
 * Limit, zeroed inside the dead zone, shaped by CurveX or CurveY on its absolute value, then given
 * back its sign.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class TouchInput : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
	/// <summary>
	/// 操纵杆跟随移动到点击位置
	/// </summary>
    public bool BoxMode;

	/// <summary>
	/// 飞机操纵杆图片
	/// </summary>
    public Image ControlKnobImage;

	private RectTransform knobTrans;

	/// <summary>
	/// 操纵杆死区范围
	/// </summary>
	public Image DeadZoneImg;

	private bool isDown=false;

	//操纵杆死区横坐标
    [Range(0,1f)]
    public float DeadZoneX;
	//操纵杆死区竖坐标
    [Range(0,1f)]
    public float DeadZoneY;

	/// <summary>
	/// 触屏操纵杆圆心
	/// </summary>
    private Vector2 initialPosition;

	/// <summary>
	/// 操纵杆相对移动距离
	/// </summary>
    public Vector2 delta;
	/// <summary>
	/// 操纵杆移动位置
	/// </summary>
    private Vector2 pos;

	/// <summary>
	/// 操纵杆所在层ui
	/// </summary>
    private CanvasGroup parent;

	/// <summary>
	/// 使x轴上的curve的编辑器输入值应用于y轴上
	/// </summary>
    public bool SyncCurve=false;

	/// <summary>
	/// x轴上的操纵曲线
	/// </summary>
	public AnimationCurve CurveX;
	
	/// <summary>
	/// y轴上的操纵曲线
	/// </summary>
    public AnimationCurve CurveY;

	/// <summary>
	/// 上下是否可操作
	/// </summary>
    public bool Vertical=true;

	/// <summary>
	/// 左右是否可操作
	/// </summary>
    public bool Horizontal=true;

	/// <summary>
	/// 操纵杆可移动最大范围
	/// </summary>
    public float Limit=50;

    private Vector2 diff = new Vector2();
	
	void Start ()
	{
        knobTrans = ControlKnobImage.GetComponent<RectTransform>();
        // The knob's screen position at start becomes the center, and every clamp and delta is
        // measured from it.
        initialPosition = knobTrans.position;
        parent = transform.parent.GetComponent<CanvasGroup>();

        if( DeadZoneImg )
            DeadZoneImg.gameObject.SetActive(false);
    }
    void OnValidate()
    {
        // The dead zone image is sized to DeadZoneX*Limit by DeadZoneY*Limit; with Limit 50 and
        // DeadZoneX 0.2 it is 10 units wide.
        if (DeadZoneImg)
            DeadZoneImg.rectTransform.sizeDelta = new Vector2(DeadZoneX * Limit, DeadZoneY * Limit);

        // While SyncCurve is on, every inspector change copies the X curve's keys over the Y
        // curve.
        if( SyncCurve )
            CurveY.keys = CurveX.keys;
    }

    void Update()
    {
        if (!isDown)
        {
			//松开手指操纵杆归位
            pos.x = Mathf.MoveTowards(knobTrans.position.x, initialPosition.x, 5);
            pos.y = Mathf.MoveTowards(knobTrans.position.y, initialPosition.y, 5);
            knobTrans.position = pos;
            // delta is recomputed as the knob returns, so the output eases back to zero instead of
            // cutting off.
            CalcDelta(pos);
        }
    }

	/// <summary>
	/// 按下
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnPointerDown(PointerEventData eventData)
	{
		isDown=true;
		// The knob jumps to the touch point on press, before any drag happens.
		SetPos(eventData.position.x,eventData.position.y);
	}

	/// <summary>
	/// 松开
	/// </summary>
	/// <param name="eventData">Event data.</param>
    public void OnPointerUp(PointerEventData eventData)
    {
        isDown=false;
    }

	/// <summary>
	/// 拖动
	/// </summary>
	/// <param name="eventData">Event data.</param>
    public void OnDrag(PointerEventData eventData)
    {
		//拖动
        SetPos(eventData.position.x,eventData.position.y);
    }

	/// <summary>
	/// 操作杯设置位置
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	public void SetPos(float x, float y)
	{
		//操纵杆可操作范围
        if (Horizontal) pos.x = Mathf.Clamp(x, initialPosition.x - Limit, initialPosition.x + Limit);
        // When an axis is disabled, that coordinate of pos is left as it was.
        if (Vertical) pos.y = Mathf.Clamp(y, initialPosition.y - Limit, initialPosition.y + Limit);
        
        if (!BoxMode)
        {
            diff.x = x;
            diff.y = y;
            diff -= initialPosition;

            // Past a circle of radius Limit, the offset is normalized and scaled onto the circle.
            // Example: a pointer 100 right and 0 up with Limit 50 lands at center plus (50, 0).
            if (diff.sqrMagnitude > Limit * Limit)
            {
                diff.Normalize();
                if (Horizontal)
                {
                    pos.x = diff.x * Limit;
                    pos.x += initialPosition.x;
                }
                if (Vertical)
                {
                    pos.y = diff.y * Limit;
                    pos.y += initialPosition.y;
                }
            }
        }

		//返回操作值
		CalcDelta(pos);
        knobTrans.position = pos;
	}

	/// <summary>
	/// 操作杯移动后返回的值
	/// </summary>
	/// <param name="relativePos">Relative position.</param>
    private void CalcDelta(Vector2 relativePos)
    {
		// Because pos stays within Limit of the center, relativeX and relativeY lie between -1 and
		// 1.
		float relativeX=(relativePos.x - initialPosition.x) / Limit;
		float relativeY=(relativePos.y - initialPosition.y)  / Limit;
        // Example: Limit 50, knob 30 left and DeadZoneX 0.2 give relativeX -0.6. That is beyond
        // 0.2, so delta.x becomes -CurveX(0.6). The curve only shapes the magnitude.
        delta.x = (Mathf.Abs(relativeX)) > DeadZoneX ? CurveX.Evaluate( Mathf.Abs(relativeX)) : 0;
        delta.y = (Mathf.Abs(relativeY)) > DeadZoneY ? CurveY.Evaluate( Mathf.Abs(relativeY)) : 0;
        delta.x = relativeX < 0 ? -delta.x : delta.x;
        delta.y = relativeY < 0 ? -delta.y : delta.y;

    }

}
