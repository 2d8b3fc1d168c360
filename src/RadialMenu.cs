/*
 * Animates a ring of menu items through a state machine advanced once per frame in Update. Open
 * moves idle state 0 to 1, which activates every item at zero width. State 2 widens the items and
 * state 3 fans them out around a circle, after which state 4 holds the ring open. Close jumps to
 * 5, which folds the ring back and unrotates the parent; 6 shrinks the items and 7 deactivates
 * them and returns to 0. Each animated step eases toward its target with Lerp and moves on once a
 * threshold is crossed. GetState reports isOpen, which is true from state 1 until state 7
 * completes.
 */
using UnityEngine;

public class RadialMenu : MonoBehaviour {

    public GameObject[] menuItems;
    public Vector2 center = new Vector2(0,0);
    /// <summary>
    /// The sign of radius picks the reference axis used to orient items in states 3 and 5.
    /// </summary>
    public float radius = 400f;
    public float speed = 2f;
    public GameObject menuParent;

    Vector3 pos = new Vector3();
    Vector2 v = new Vector2();
    UISprite[] menuSprites;

    /// <summary>
    /// Current phase, 0 to 7. Only Update steps through the phases; Open and Close only set 1 or 5.
    /// </summary>
    int state;
    int ringCount;
    /// <summary>
    /// Spacing in degrees between neighbouring items. It eases from 0 toward angle while opening
    /// and back toward 0 while closing.
    /// </summary>
    float myAngle;
    /// <summary>
    /// Final spacing, 360 divided by the item count; with 4 items this is 90.
    /// </summary>
    float angle;
    /// <summary>
    /// Shared x scale of all items, 0 when collapsed and 1 when fully widened.
    /// </summary>
    float boxWidth;
    Vector3 itemDirection;
    float rotationAngle;
    int index;
	bool isOpen;
    HoverButton buttonClicked;

    void Start ()
    {
        // menuItems must be assigned before Start, because it hides each item and caches its
        // UISprite.
        menuSprites = new UISprite[menuItems.Length];

        for (int i = 0; i < menuItems.Length; i++)
        {
            menuItems[i].SetActive(false);
            menuSprites[i] = menuItems[i].GetComponent<UISprite>();
        }

        state = 0;
		isOpen = false;
    }
	
	// Update is called once per frame
	void Update () 
    {
        switch(state)
        {
            case 1://Open and initialize
                boxWidth = 0;
                for (int i = 0; i < menuItems.Length; i++)
                {
                    // The parent is reset to no rotation so the layout starts from an unrotated
                    // ring.
                    menuParent.transform.rotation = Quaternion.identity;
                    menuItems[i].transform.localScale = new Vector3(0, 1, 1);
                    menuItems[i].gameObject.SetActive(true);
                }
                ringCount = menuItems.Length;
                angle = 360f / ringCount;
                myAngle = 0f;
				isOpen = true;
                state = 2;
                break;

            case 2://Expand ring
                // Lerp with t = deltaTime * 10 closes a fixed share of the remaining gap each
                // frame. At 60 fps that share is about a sixth, so the width goes 0, 0.17, 0.31
                // and so on, and passes 0.99 after about 26 frames.
                boxWidth = Mathf.Lerp(boxWidth, 1, Time.deltaTime * 10);
                for(int i = 0; i < menuItems.Length; i++)
                    menuItems[i].transform.localScale = new Vector3(boxWidth, 1,1);
                if (boxWidth > 0.99f) state = 3;
                break;

            case 3://Rotate ring into position
                // v starts at (radius, 0) and is rotated by myAngle after each item, so item i
                // sits at i * myAngle degrees. With 4 items fully open, they sit at 0, 90, 180 and
                // 270.
                v = new Vector2(radius, 0);
                pos = Vector3.zero;
                for (int i = 0; i < ringCount; i++)
                {
                    pos.x = 0 + v.x;
                    pos.y = 0 + v.y;
                    pos.z = 0;
                    menuItems[i].transform.localPosition = pos;
                    itemDirection = new Vector3(v.x, v.y);
                    // Each item is turned to point along its radius. A negative radius places the
                    // first item on the left, so Vector3.left is the reference that keeps that
                    // item unrotated.
                    if (radius > 0)
                    {
                        rotationAngle = SignedAngleBetween(Vector3.right, itemDirection);
                    }
                    else
                    {
                        rotationAngle = SignedAngleBetween(Vector3.left, itemDirection);
                    }
                    menuItems[i].transform.localEulerAngles = new Vector3(0,0,rotationAngle);
                    v = Quaternion.AngleAxis(myAngle, Vector3.forward) * v;
                }
                myAngle = Mathf.Lerp(myAngle, angle, Time.deltaTime * 10);
                // Lerp only approaches the target, so a near angle is snapped to it and laid out
                // once more before the step ends.
                if (myAngle >= angle) state = 4;
                else if (angle - myAngle < 0.01f) myAngle = angle;
                break;

            case 4://Menu is open and ready to use
                break;

            // Uses the same layout as state 3, but myAngle eases toward 0, so the items collapse
            // onto the first slot while the parent's rotation eases back to identity.
            case 5://Close and rotate ring out of position
                v = new Vector2(radius, 0);
                pos = Vector3.zero;
                for (int i = 0; i < ringCount; i++)
                {
                    pos.x = 0 + v.x;
                    pos.y = 0 + v.y;
                    pos.z = 0;
                    menuItems[i].transform.localPosition = pos;
                    itemDirection = new Vector3(v.x, v.y);
                    if (radius > 0)
                    {
                        rotationAngle = SignedAngleBetween(Vector3.right, itemDirection);
                    }
                    else
                    {
                        rotationAngle = SignedAngleBetween(Vector3.left, itemDirection);
                    }
                    menuItems[i].transform.localEulerAngles = new Vector3(0, 0, rotationAngle);
                    v = Quaternion.AngleAxis(myAngle, Vector3.forward) * v;
                }
                myAngle = Mathf.Lerp(myAngle, 0, Time.deltaTime * 10);
                menuParent.transform.rotation = Quaternion.Lerp(menuParent.transform.rotation, Quaternion.identity, Time.deltaTime * 10);
                // myAngle is not snapped to 0 here, so the last layout keeps a spread under 0.01
                // degrees.
                if (myAngle <= 0.01) state = 6;
                break;

            case 6://Retract ring
                boxWidth = Mathf.Lerp(boxWidth, 0, Time.deltaTime * 10);
                for (int i = 0; i < menuItems.Length; i++)
                    menuItems[i].transform.localScale = new Vector3(boxWidth, 1, 1  );
                if (boxWidth < 0.01f) state = 7;
                break;

            case 7://Deactive menu
                for (int i = 0; i < ringCount; i++)
                {
                    menuItems[i].gameObject.SetActive(false);
                }
                state = 0;
				isOpen = false;
                break;
        }
	}

    /// <summary>
    /// The menu can only be opened from the idle state, so calls made while it is animating or open
    /// are ignored.
    /// </summary>
    public void Open()
    {
        if(state == 0)
        {
            state = 1;
        }
    }

    /// <summary>
    /// Any non-idle state, including one partway through opening, jumps straight to folding,
    /// starting from the current myAngle and boxWidth.
    /// </summary>
    public void Close()
    {
        if(state != 0)
        {
            state = 5;
        }
    }

    /// <summary>
    /// Returns isOpen rather than state, so it reads true for the whole opening and closing
    /// animation.
    /// </summary>
    public bool GetState()
    {
        return isOpen;
    }

    /// <summary>
    /// Combines the unsigned angle with the sign of the cross product's z component, so
    /// counterclockwise in the XY plane is positive. For example, right to up gives +90 and right
    /// to down gives -90. Mathf.Sign returns 1 for zero, so collinear vectors give +0 or +180.
    /// </summary>
    float SignedAngleBetween(Vector3 a, Vector3 b)
    {
        float angle = Vector3.Angle(a, b);
        float sign = Mathf.Sign(Vector3.Dot(Vector3.forward, Vector3.Cross(a, b)));

        return angle * sign;
    }
}
