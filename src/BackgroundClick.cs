using UnityEngine;
using UnityEngine.EventSystems;

public class BackgroundClick : MonoBehaviour {

    private Vector3 oldMousePos;
    public GameObject playerControl;
    public bool playerCanMove = true;
	
	/// <summary>
	/// Starts off-screen at (-1,-1) so a stale origin is recognisable before the first touch
	/// begins.
	/// </summary>
	Vector2 touchOrigin = -Vector2.one;

    void FreezePlayer()
    {
        playerCanMove = false;
    }

    void ThawPlayer()
    {
        playerCanMove = true;
    }

	// Update is called once per frame
	void Update () {
		// Reset every frame, so at most one move is applied per frame from the first touch.
		bool touchMoved = false;
		//Check if Input has registered more than zero touches
		if (Input.touchCount > 0)
		{
			//Store the first touch detected.
			Touch myTouch = Input.touches[0];
			
			//Check if the phase of that touch equals Began
			if (myTouch.phase == TouchPhase.Began)
			{
				//If so, set touchOrigin to the position of that touch
				touchOrigin = Camera.main.ScreenToWorldPoint(myTouch.position);
			}
			else if (myTouch.phase == TouchPhase.Ended || myTouch.phase == TouchPhase.Moved && !touchMoved)
			{
				//Set touchEnd to equal the position of this touch
				Vector2 touchEnd = Camera.main.ScreenToWorldPoint(myTouch.position);
				
				//Calculate the difference between the beginning and end of the touch on the x axis.
				float x = touchEnd.x - touchOrigin.x;
				
				//Calculate the difference between the beginning and end of the touch on the y axis.
				float y = touchEnd.y - touchOrigin.y;
				
				touchMoved = true;

				if (Camera.main != null && playerCanMove &&
					GameUtil.InScreenBounds(playerControl.transform.position + new Vector3(x, y, 0f)))
				{
					playerControl.transform.position += new Vector3(x, y, 0f);
				}
				
				// Moving the origin to this point makes each frame add only the new delta, not the
				// total since the touch began.
				touchOrigin = touchEnd;
			}
			
			// Only checked while a touch is active.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Application.Quit();
			}
		}
        else if (Input.GetMouseButton(0) && 
			!EventSystem.current.IsPointerOverGameObject() && 
			Camera.main != null && playerCanMove)
        {
            Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 diff = mouse - oldMousePos;
            Vector3 newPos = playerControl.transform.position + diff;

            // A step that would leave the screen is dropped whole, not clamped.
            if (GameUtil.InScreenBounds(newPos))
            {
                playerControl.transform.position += diff;
            }
        }
        // Recorded every frame even when not dragging, so a new drag starts with a zero delta
        // instead of a jump.
        oldMousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
}
