/*
 * Turns touches inside area_ into an accumulated slide offset. Each OnGUI pass averages the
 * positions of touches in the area and adds the movement since the previous pass. When contact
 * ends it adds twice the last pass's movement as a flick, and callers can read, set or clear the
 * offset.
 */
using UnityEngine;

public class TouchPanel : MonoBehaviour {

    private Vector2 slide_;
    private Vector2 beginTouch_;
    private Vector2 beforeTouch_;
    private bool    tracking_;
    private Rect    area_;

    public void SetRect(Rect rect)
    {
        area_ = rect;  
    }

	void Start () 
    {
        ResetSlide();
	}

    public float GetSlideX()
    {
        return slide_.x;
    }

    public float GetSlideY()
    {
        return slide_.y;
    }

    public void SetSlideX(float x)
    {
        slide_.x = x;
    }

    public void SetSlideY(float y)
    {
        slide_.y = y;
    }

    public void ResetSlide()
    {
        slide_ = new Vector2(0, 0);
        beginTouch_ = new Vector2(0, 0);
        beforeTouch_ = new Vector2(0, 0);
        tracking_ = false;
    }

	void OnGUI () 
	{
        Vector2 touch = new Vector2(0, 0);
        bool first = false;
        int num = 0;

        if (Input.touchCount > 0)
        {
            foreach (Touch t in Input.touches)
            {
                // area_ is tested with y flipped against a 320-pixel height, while the averaged
                // positions keep Unity's bottom-up touch coordinates.
                if (area_.Contains(new Vector2(t.position.x, 320f - t.position.y)))
                {
                    num++;
                    touch += t.position;
                    if (!tracking_)
                    {
                        first = true;
                        tracking_ = true;
                    }
                }
            }
            if (num > 0)
            {
                touch /= num;

                if (first)
                {
                    beginTouch_ = touch;
                    beforeTouch_ = touch;
                }

                // beginTouch_ keeps the previous pass's position. If the last two passes saw x 100
                // then 110, slide_ gains 10, and on release a further (110 - 100) * 2 = 20.
                beginTouch_ = beforeTouch_;
                slide_ += touch - beforeTouch_;
                beforeTouch_ = touch;
            }
            else if (tracking_)
            {
                tracking_ = false;
                slide_ += (beforeTouch_ - beginTouch_) * 2.0f;
                beginTouch_ = beforeTouch_;
            }
        }
        else if (tracking_)
        {
            tracking_ = false;
            slide_ += (beforeTouch_ - beginTouch_) * 2.0f;
            beginTouch_ = beforeTouch_;
        }
	}
}
