/*
 * Carousel of clothing tiles for one skeleton slot, spaced 260 units apart. On enable it registers
 * as ClothesButtons.contentScroll, restores the selection from the worn item saved under the slot
 * name, and begins easing. Each physics step eases the content toward indexPosition and derives
 * the selected index from the current x offset. ChangeIndexPosition clamps that index to 0–5,
 * scales the tile by its distance from centre, toggles the action buttons and, once the tile is
 * nearly centred, previews it on the shop fox. ChangeLerpState and ChangeClothes let input pause
 * the easing or redirect its target.
 */
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;

public class ClothesScroll : MonoBehaviour
{
    public RectTransform scrollContent;
    private Vector3 indexPosition;

    private bool lerpPosition;
    private bool changeIndex;
    private bool setAnimation;

    public SkeletonAnimation foksInShopAnimation;
    public string contentSlotName;
    public ClothesObject[] contentObjects;
    public GameObject[] actionButtons;

    public int contentIndex;
    public int currentIndex;

    private void OnEnable()
    {
        // 10 lies outside the 0–5 range, so the first centred tile always counts as a new index
        // and sets the preview.
        currentIndex = 10;
        ClothesButtons.contentScroll = this;

        string itemIndexString = PlayerPrefs.GetString(contentSlotName, "none");

        if (itemIndexString == "none")
        {
            contentIndex = 0;
        }
        else
        {
            char[] chars = itemIndexString.ToCharArray();
            // Only the last character of the saved attachment name is parsed, as a 1-based number:
            // a name ending in 4 selects index 3. A last character that is not a digit makes
            // int.Parse throw.
            contentIndex = int.Parse(chars[chars.Length - 1].ToString()) - 1;
        }

        // Jumps straight to the saved tile's offset, e.g. index 2 sits at x = -520, so the easing
        // starts already on target.
        transform.localPosition = new Vector3(-contentIndex * 260, scrollContent.localPosition.y, scrollContent.localPosition.z);
        ChangeIndexPosition(contentIndex);
        lerpPosition = true;

        foreach (ClothesObject clothes in contentObjects)
        {
            if (clothes.locked)
            {
                clothes.GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f);
            }
        }

        setAnimation = true;

        changeIndex = false;
    }

    private void FixedUpdate()
    {
        if (lerpPosition)
        {
            // A factor of 0.1 closes 10% of the remaining gap on each step.
            transform.localPosition = Vector3.Lerp(transform.localPosition, indexPosition, 0.1f);
        }

        if (setAnimation)
        {
            foksInShopAnimation.Skeleton.SetAttachment(contentSlotName, contentObjects[contentIndex].attachmentName);

            setAnimation = false;
        }

        // The index is the offset divided by 260 and rounded: -520 gives 2, and -390 gives 1.5,
        // which Mathf.RoundToInt rounds to 2.
        ChangeIndexPosition(Mathf.RoundToInt(-scrollContent.transform.localPosition.x/260));
    }

    float scaleReduction;

    public void ChangeIndexPosition(int index)
    {
        if(index < 0)
        {
            index = 0;
        }

        if(index > 5)
        {
            index = 5;
        }

        contentIndex = index;

        // While changeIndex is set, indexPosition keeps the target chosen by ChangeClothes instead
        // of snapping to the nearest tile.
        if (!changeIndex)
        {
            indexPosition = new Vector3(-index * 260, scrollContent.localPosition.y, scrollContent.localPosition.z);
        }

        // The reduction grows with the tile's distance from its centred offset and is capped at
        // 0.3. At 39 units off it is 0.1, giving scale 0.9; at 130 units it would be 1/3, capped
        // to 0.3, giving scale 0.7.
        scaleReduction = Mathf.Min(0.3f, Mathf.Abs(contentIndex * 260 + scrollContent.localPosition.x) / 390);
        contentObjects[contentIndex].transform.localScale = new Vector3(1 - scaleReduction, 1 - scaleReduction, 1 - scaleReduction);

        // Button 0 shows for bought but not worn, 1 for worn, 2 for locked, and 3 for opened but
        // not bought.
        actionButtons[0].SetActive(contentObjects[contentIndex].buyed && !contentObjects[contentIndex].isPutOn);
        actionButtons[1].SetActive(contentObjects[contentIndex].buyed && contentObjects[contentIndex].isPutOn);
        actionButtons[2].SetActive(contentObjects[contentIndex].locked);
        actionButtons[3].SetActive(!contentObjects[contentIndex].buyed && !contentObjects[contentIndex].locked);

        if (contentObjects[contentIndex].locked)
        {
            contentObjects[contentIndex].levelOpen.SetActive(true);
        }
        else
        {
            contentObjects[contentIndex].GetComponent<Image>().color = Color.white;
            contentObjects[contentIndex].levelOpen.SetActive(false);
        }

        // A scale of 0.95 or more means the tile is within 19.5 units of centre. Only then, and
        // only for a new index, is the preview set and changeIndex cleared so snapping resumes.
        if(contentObjects[contentIndex].transform.localScale.x >= 0.95f && contentIndex != currentIndex)
        {
            currentIndex = contentIndex;

            foksInShopAnimation.Skeleton.SetAttachment(contentSlotName, contentObjects[contentIndex].attachmentName);

            changeIndex = false;
        }
    }

    public void ChangeLerpState(bool isLerped)
    {
        // Turning easing off also sets changeIndex, which freezes indexPosition; turning it on
        // clears both.
        lerpPosition = isLerped;
        changeIndex = !isLerped;
    }

    public void ChangeClothes()
    {
        int newIndex = currentIndex;

        // A tap on the left half of the screen steps back one tile from the last previewed index,
        // and any other tap steps forward. The result is clamped to 0–5.
        if (Input.mousePosition.x < Screen.width / 2)
        {
            newIndex = newIndex - 1;
        }
        else
        {
            newIndex = newIndex + 1;
        }

        if (newIndex < 0)
        {
            newIndex = 0;
        }

        if (newIndex > 5)
        {
            newIndex = 5;
        }

        changeIndex = true;
        indexPosition = new Vector3(-newIndex * 260, scrollContent.localPosition.y, scrollContent.localPosition.z);
    }
}
