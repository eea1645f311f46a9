/*
 * Runs a horizontal character-select carousel. Each frame NumberSelectedCharater picks the player
 * button whose world x is nearest 0, and ScrollManager eases the content toward a preset x for
 * that index unless the mouse button is held. The same pass grows the selected button, shrinks the
 * others and tints each one by its GlobalData.OpenCharaters value, easing every change with a 10 *
 * deltaTime lerp.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
#pragma warning disable 0649
public class ScrollerCharaters : MonoBehaviour
{
   
    #region Selectet all buttons and position, and clear them
    private Transform[] PlayersTransform;
    private Image[] PlayersImage;
    public GameObject[] Players;
    public Transform content; 
    #endregion

    /// <summary>
    /// Sized for four entries, matching the four preset positions passed in Update. A Players array
    /// longer than four would index past the end.
    /// </summary>
    private float[] _alldist = new float[4];

    private void Start()
    {
        Initialize();
    }

    private void Update()
    {
        // The target content x for each selected index, so index 2 scrolls the content toward x =
        // -17.
        ScrollManager(content, NumberSelectedCharater(), new float[]{-10,-13,-17,-21});
    }

    private void Initialize()
    {
        PlayersTransform = new Transform[Players.Length];
        PlayersImage = new Image[Players.Length];
        // Replaces any Inspector value with the grandparent of the first player button.
        content = Players[0].transform.parent.parent;
        for (int i = 0; i < Players.Length; i++)
        {
            PlayersTransform[i] = Players[i].transform;
            PlayersImage[i] = Players[i].GetComponent<Image>();
        }
    }

    void ScrollManager(Transform scrollContent, int _number, float[] neededPosX)
    {
        // Snapping runs only while the left mouse button is up, so it does not fight a drag.
        if (Input.GetMouseButton(0) == false)
        {
            scrollContent.position = Vector2.Lerp(scrollContent.position, new Vector2(neededPosX[_number], scrollContent.position.y), 10 * Time.deltaTime);
        }

        for (int i = 0; i < Players.Length; i++)
        {
            RectTransform buttonsRect = Players[i].GetComponent<RectTransform>();
            // Child 0 is the element sized and shown on the selected button, and child 1 is shown
            // on unselected buttons whose OpenCharaters value is 0.
            RectTransform buttonsRectPlayer = Players[i].transform.GetChild(0).GetComponent<RectTransform>();

            Image imageButtons = Players[i].GetComponent<Image>();

            GameObject playerObj = Players[i].transform.GetChild(0).gameObject;
            GameObject imageObj = Players[i].transform.GetChild(1).gameObject;

            if (i.Equals(_number))
            {
                // The selected button eases toward 150 by 150, and its child 0 width eases toward
                // 180.
                Vector2 correctButtonsSize = Vector2.Lerp(new Vector2(buttonsRect.rect.width, buttonsRect.rect.height), new Vector2(150, 150), 10 * Time.deltaTime);
                Vector2 correctButtonsImage = Vector2.Lerp(new Vector2(buttonsRectPlayer.rect.width, buttonsRectPlayer.rect.height), new Vector2(180, 60), 10 * Time.deltaTime);

                buttonsRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, correctButtonsSize.x);
                buttonsRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, correctButtonsSize.y);
                buttonsRectPlayer.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, correctButtonsImage.x);

                imageObj.SetActive(false);
                // A value of 0 tints the selected button black and shows child 0, and any other
                // value tints it white and hides child 0.
                if (GlobalData.OpenCharaters[i] == 0)
                {
                    imageButtons.color = Color.Lerp(imageButtons.color, Color.black, 10 * Time.deltaTime);
                    playerObj.SetActive(true);
                }
                else
                {
                    imageButtons.color = Color.Lerp(imageButtons.color, Color.white, 10 * Time.deltaTime);
                    playerObj.SetActive(false);
                }
            }
            else
            {
                Vector2 correctButtonsSize = Vector2.Lerp(new Vector2(buttonsRect.rect.width, buttonsRect.rect.height), new Vector2(100, 100), 10 * Time.deltaTime);
                // Unselected buttons ease toward 100 by 100, while child 0 collapses toward zero
                // width at twice the rate.
                Vector2 correctButtonsImage = Vector2.Lerp(new Vector2(buttonsRectPlayer.rect.width, buttonsRectPlayer.rect.height), new Vector2(0, 60), 20 * Time.deltaTime);

                buttonsRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, correctButtonsSize.x);
                buttonsRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, correctButtonsSize.y);
                buttonsRectPlayer.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, correctButtonsImage.x);

                if (GlobalData.OpenCharaters[i] == 0)
                {
                    imageButtons.color = Color.Lerp(imageButtons.color, new Color(0, 0, 0, 0.5f), 10 * Time.deltaTime);
                    imageObj.SetActive(true);
                }
                else
                {
                    imageButtons.color = Color.Lerp(imageButtons.color, Color.gray, 10 * Time.deltaTime);
                    imageObj.SetActive(false);
                }
            }
        }
    }

    public int NumberSelectedCharater()
    {
        for (int i = 0; i < Players.Length; i++)
        {
            // The distance from (0, y) to the button's own position is just the absolute value of
            // its x. For buttons at x = -3, 0.5 and 4, the distances are 3, 0.5 and 4, so index 1
            // wins.
            _alldist[i] = Vector2.Distance(new Vector2(0, PlayersTransform[i].position.y), PlayersTransform[i].position);
        }

        var minDist = _alldist.Min();
        for (int i = 0; i < _alldist.Length; i++)
        {
            // On a tie, the lowest index wins.
            if (_alldist[i] == minDist)
            {
                return i;
            }
        }

        return 0;
    }
}
