/*
 * Shop buttons for the clothing item that ClothesScroll has selected, reached through the static
 * contentScroll that ClothesScroll assigns on enable. Each item's state lives in PlayerPrefs under
 * its attachment name, matching ClothesObject: 3 locked, 2 opened, 1 bought, 0 worn. OpenButton
 * and BuyButton spend coins through ParameterManager and persist them with DataSaver. BuyButton
 * then calls PutOnButton, which dresses both the room fox and the shop fox and moves any other
 * worn item of this scroll back to bought.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class ClothesButtons : MonoBehaviour
{
    public SkeletonAnimation foksAnimation;
    public SkeletonAnimation foksInShopAnimation;

    public static ClothesScroll contentScroll;

    public Text priceOpenButton;
    public Text priceBuyButton;

    public GameObject needMoneyMenu;

    /// <summary>
    /// contentScroll must be assigned before this runs. The price labels are rewritten every
    /// physics step, so they follow the scroll's current selection.
    /// </summary>
    private void FixedUpdate()
    {
        if (priceOpenButton != null)
        {
            priceOpenButton.text = contentScroll.contentObjects[contentScroll.contentIndex].priceOpen.ToString();
        }

        if (priceBuyButton != null)
        {
            priceBuyButton.text = contentScroll.contentObjects[contentScroll.contentIndex].priceBuy.ToString();
        }
    }

    public void PutOnButton()
    {
        // The slot is emptied and then given the selected attachment on both skeletons, so the
        // shop preview and the room fox match.
        foksInShopAnimation.Skeleton.FindSlot(contentScroll.contentSlotName).Attachment = null;
        foksInShopAnimation.Skeleton.SetAttachment(contentScroll.contentSlotName, contentScroll.contentObjects[contentScroll.contentIndex].attachmentName);

        foksAnimation.Skeleton.FindSlot(contentScroll.contentSlotName).Attachment = null;
        foksAnimation.Skeleton.SetAttachment(contentScroll.contentSlotName, contentScroll.contentObjects[contentScroll.contentIndex].attachmentName);

        // Only one item per slot stays worn: every other item whose stored state is 0 is reset to
        // bought (1).
        for (int i = 0; i < contentScroll.contentObjects.Length; i++)
        {
            // A missing key reads as 3 (locked), so items never touched are skipped.
            if (i != contentScroll.contentIndex && PlayerPrefs.GetInt(contentScroll.contentObjects[i].attachmentName, 3) == 0)
            {
                contentScroll.contentObjects[i].locked = false;
                contentScroll.contentObjects[i].buyed = true;
                contentScroll.contentObjects[i].isPutOn = false;

                contentScroll.contentObjects[i].UpdateIcons();

                PlayerPrefs.SetInt(contentScroll.contentObjects[i].attachmentName, 1);
            }
        }

        contentScroll.contentObjects[contentScroll.contentIndex].locked = false;
        contentScroll.contentObjects[contentScroll.contentIndex].buyed = true;
        contentScroll.contentObjects[contentScroll.contentIndex].isPutOn = true;

        contentScroll.contentObjects[contentScroll.contentIndex].UpdateIcons();

        // The slot key holds the worn attachment name, which ClothesScroll.OnEnable reads back to
        // restore the selection.
        PlayerPrefs.SetString(contentScroll.contentSlotName, contentScroll.contentObjects[contentScroll.contentIndex].attachmentName);
        PlayerPrefs.SetInt(contentScroll.contentObjects[contentScroll.contentIndex].attachmentName, 0);

        MainSoundManager.MakePutOnSound();
    }

    public void TakeOffButton()
    {
        contentScroll.contentObjects[contentScroll.contentIndex].locked = false;
        contentScroll.contentObjects[contentScroll.contentIndex].buyed = true;
        contentScroll.contentObjects[contentScroll.contentIndex].isPutOn = false;

        contentScroll.contentObjects[contentScroll.contentIndex].UpdateIcons();

        // The value none is what ClothesScroll.OnEnable treats as no worn item, which starts the
        // carousel at index 0.
        PlayerPrefs.SetString(contentScroll.contentSlotName, "none");

        PlayerPrefs.SetInt(contentScroll.contentObjects[contentScroll.contentIndex].attachmentName, 1);

        foksInShopAnimation.Skeleton.FindSlot(contentScroll.contentSlotName).Attachment = null;
        foksAnimation.Skeleton.FindSlot(contentScroll.contentSlotName).Attachment = null;
    }

    public void OpenButton()
    {
        // Opening succeeds when the balance covers priceOpen. For example, 100 coins and a price
        // of 60 leave 40, and the item moves to state 2 (opened, not bought).
        if ((ParameterManager.Coins - contentScroll.contentObjects[contentScroll.contentIndex].priceOpen) >= 0)
        {
            ParameterManager.Coins = ParameterManager.Coins - contentScroll.contentObjects[contentScroll.contentIndex].priceOpen;

            DataSaver.Save("Coins", ParameterManager.Coins);

            DataSaver.SaveAll();

            contentScroll.contentObjects[contentScroll.contentIndex].locked = false;
            contentScroll.contentObjects[contentScroll.contentIndex].buyed = false;
            contentScroll.contentObjects[contentScroll.contentIndex].isPutOn = false;

            contentScroll.contentObjects[contentScroll.contentIndex].UpdateIcons();

            PlayerPrefs.SetInt(contentScroll.contentObjects[contentScroll.contentIndex].attachmentName, 2);

            MainSoundManager.MakeBuyingSound();
        }
        else
        {
            NeedMoneyMenu.howMuchNotEnaugh = (contentScroll.contentObjects[contentScroll.contentIndex].priceOpen - ParameterManager.Coins).ToString();

            needMoneyMenu.SetActive(true);
        }
    }

    public void BuyButton()
    {
        if ((ParameterManager.Coins - contentScroll.contentObjects[contentScroll.contentIndex].priceBuy) >= 0)
        {
            ParameterManager.Coins = ParameterManager.Coins - contentScroll.contentObjects[contentScroll.contentIndex].priceBuy;

            // Buying grants two experience increments and sets mood to 100 before the coins are
            // saved.
            ParameterManager.IncreaseExperience();
            ParameterManager.IncreaseExperience();

            ParameterManager.Mood = 100;

            DataSaver.Save("Coins", ParameterManager.Coins);

            DataSaver.SaveAll();

            MainSoundManager.MakeBuyingSound();

            // PutOnButton sets the flags and PlayerPrefs, so a bought item goes straight to worn
            // (0) without being stored as 1.
            PutOnButton();
        }
        else
        {
            // The shortfall stored is priceBuy minus the balance; for example, a price of 80 with
            // 50 coins gives "30".
            NeedMoneyMenu.howMuchNotEnaugh = (contentScroll.contentObjects[contentScroll.contentIndex].priceBuy - ParameterManager.Coins).ToString();

            needMoneyMenu.SetActive(true);
        }
    }
}
