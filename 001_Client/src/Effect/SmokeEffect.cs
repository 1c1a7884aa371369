/*
 * Spawns fading sprite images near the screen edges while isOn is set. Each Update first ages and
 * fades every live image, then, when a random gap timer runs out, tops the number of live images
 * up to a random target count. Each image fades in, holds, then fades out, driven by a per-image
 * countdown kept in imageTimer at the same index as images. Finished images are hidden and queued
 * for reuse by NewImage rather than destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SmokeEffect : MonoBehaviour
{
    public float GapMin = 1f, GapMax = 1.5f;
    public int CountMin = 3, CountMax = 8;
    public float InTime = 0.5f, StayTime = 1f, OutTime = 2;

    public Sprite[] sprites;

    public Image prefab;

    /// <summary>
    /// Seconds left until the next spawn check; it starts at 0, so the first enabled Update spawns
    /// at once.
    /// </summary>
    private float timer;

    /// <summary>
    /// Captured once in Start; later screen size changes are not picked up.
    /// </summary>
    private float screenWidth, screenHeight;

    private RectTransform parent;

    /// <summary>
    /// Hidden images waiting for reuse; ReleaseImage fills this queue and NewImage drains it.
    /// </summary>
    private Queue<Image> m_FreeImages = new Queue<Image>();
    /// <summary>
    /// images and imageTimer are parallel lists: imageTimer[i] is the remaining lifetime in seconds
    /// of images[i], so both are added to and removed from together.
    /// </summary>
    private List<Image> images = new List<Image>();
    private List<float> imageTimer = new List<float>();

    public float centerWidthRate = 0.5f, centerHeightRate = 0.5f;

    /// <summary>
    /// Thickness in screen pixels of the edge band that RandomPos picks from.
    /// </summary>
    int m_nBorderWidth = 100;

    public bool isOn = true;

    void Start()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        parent = transform.GetComponent<RectTransform>();
    }

    void Update()
    {
        // Ageing runs before the isOn check, so images already shown keep fading out after the
        // effect is switched off.
        UpdateImage();

        if (!isOn)
        {
            return;
        }

        timer -= Time.deltaTime;
        if (timer > 0)
        {
            return;
        }

        timer = Random.Range(GapMin, GapMax);
        // The int overload of Random.Range excludes its max, hence the +1. With CountMin 3 and
        // CountMax 8 the target is 3 to 8; if 5 images are live and the target is 7, two are
        // added, and a target of 5 or less adds none.
        var imageCount = Random.Range(CountMin, CountMax + 1) - images.Count;
        if (imageCount <= 0)
        {
            return;
        }

        for (int i = 0; i < imageCount; i++)
        {
            var image = NewImage(sprites[Random.Range(0, sprites.Length)]);
            image.GetComponent<RectTransform>().anchoredPosition = RandomPos();
            images.Add(image);
            // Full lifetime is 0.5 + 1 + 2 = 3.5 seconds with the defaults, counted down by
            // UpdateImage.
            imageTimer.Add(InTime + StayTime + OutTime);
        }
    }

    /// <summary>
    /// Picks one of four edge bands (left, right, bottom, top) with equal chance, takes a random
    /// screen point inside it, and converts that point to the parent's local space. No camera is
    /// passed, which fits a screen-space overlay canvas.
    /// </summary>
    private Vector3 RandomPos()
    {
        Vector2 pos = new Vector2();
        int type = Random.Range(0, 4);
        if (type == 0)
        {
            pos.x = Random.Range(0, m_nBorderWidth);
            pos.y = Random.Range(0f, screenHeight);
        }
        else if (type == 1)
        {
            pos.x = Random.Range(screenWidth - m_nBorderWidth, screenWidth);
            pos.y = Random.Range(0f, screenHeight);
        }
        else if (type == 2)
        {
            pos.x = Random.Range(0f, screenWidth);
            pos.y = Random.Range(0, m_nBorderWidth);
        }
        else
        {
            pos.x = Random.Range(0f, screenWidth);
            pos.y = Random.Range(screenHeight - m_nBorderWidth, screenHeight);
        }

        Vector2 localPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(parent, pos, null, out localPos);
        return localPos;
    }

    private void UpdateImage()
    {
        // Walks backwards so that RemoveAt does not shift entries not yet visited.
        for (int i = images.Count - 1; i >= 0; i--)
        {
            var image = images[i];
            var curTimer = imageTimer[i];
            curTimer -= Time.deltaTime;
            if (curTimer <= 0)
            {
                images.RemoveAt(i);
                imageTimer.RemoveAt(i);
                ReleaseImage(image);
            }
            else
            {
                // Phases by remaining time with the defaults: from 3.5 to 3 alpha rises as (3.5 -
                // t) / 0.5, so t 3.25 gives 0.5; from 3 to 2 it is full; from 2 to 0 it is t / 2,
                // so t 1 gives 0.5.
                if (curTimer <= OutTime)
                {
                    image.color = new Color(1f, 1f, 1f, curTimer / OutTime);
                }
                else if (curTimer <= OutTime + StayTime)
                {
                    image.color = new Color(1f, 1f, 1f, 1f);
                }
                else
                {
                    image.color = new Color(1f, 1f, 1f, (InTime + StayTime + OutTime - curTimer) / InTime);
                }
                imageTimer[i] = curTimer;
            }
        }
    }

    private Image NewImage(Sprite sprite)
    {
        Image image = null;
        if (m_FreeImages.Count > 0)
        {
            image = m_FreeImages.Dequeue();
        }
        else
        {
            // worldPositionStays is false, so the new image keeps the prefab's local layout under
            // this transform.
            image = Instantiate<Image>(prefab).GetComponent<Image>();
            image.transform.SetParent(transform, false);
        }
        // Starts fully transparent until the next frame's UpdateImage applies the fade-in.
        image.color = new Color(1f, 1f, 1f, 0f);
        image.gameObject.SetActive(true);
        image.sprite = sprite;

        return image;
    }

    void ReleaseImage(Image image)
    {
        image.gameObject.SetActive(false);
        m_FreeImages.Enqueue(image);
    }
}
