/*
 * Clicking a microbe records it in the static Bestiary array by its MicrobeNum and fills one
 * shared details card from its MicrobeDetails. Start finds the card by tag and reads its first six
 * children in order. Outside the scene named "Bestiary", Start also finds the score text. In play,
 * a first catch adds the full score, blanks the sprite and slides the card up and back before
 * destroying the microbe, while a repeat catch adds a fifth of the score and destroys it at once.
 * In the bestiary scene a click only refreshes the card.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AddToBestiary : MonoBehaviour
{
    public GameObject DetailsCard;
    public Text ScoreText;

    // Details
    private Image DetailsImage;
    private Text Species;
    private Text Size;
    private Text Host;
    private Text Rarity;
    private Text Fact;
    private MicrobeDetails microbeDetails;
    private bool inBestiary;
    // Start is called before the first frame update
    public void Start()
    {
        // This is done to check if this is being used in the bestiary scene.
        inBestiary = (SceneManager.GetActiveScene().name == "Bestiary");
        Debug.Log(inBestiary);
        // This is done because the score count is being pulled off a game object. 
        if (!inBestiary)
        {
            // Outside the bestiary scene this replaces any Inspector value. Inside it, ScoreText
            // is never touched, because every use below is guarded by !inBestiary.
            ScoreText = GameObject.Find("ScorePoints").GetComponent<Text>();
        }

        // Finding relevant details windows stuff
        DetailsCard = GameObject.FindGameObjectWithTag("Microbe Card");
        microbeDetails = this.GetComponent<MicrobeDetails>();
        // The card's child order is fixed: 0 image, 1 species, 2 size, 3 host, 4 rarity, 5 fact.
        // Reordering the children of the card breaks these lookups.
        DetailsImage = DetailsCard.transform.GetChild(0).GetComponent<Image>();
        Species = DetailsCard.transform.GetChild(1).GetComponent<Text>();
        Size = DetailsCard.transform.GetChild(2).GetComponent<Text>();
        Host = DetailsCard.transform.GetChild(3).GetComponent<Text>();
        Rarity = DetailsCard.transform.GetChild(4).GetComponent<Text>();
        Fact = DetailsCard.transform.GetChild(5).GetComponent<Text>();
    }

    public void OnMouseDown()
    {
        // A microbe whose card is sliding has its sprite blanked, and takes no more clicks.
        if (this.gameObject.GetComponent<SpriteRenderer>().sprite == null) return;

        if (Bestiary.BestiaryValues[microbeDetails.MicrobeNum] == true)
        {
            //Only give points if not in bestiary
            if (!inBestiary)
            {
                // This uses integer division, so a Score of 12 adds 12/5 = 2 points. The text must
                // hold an integer, or int.Parse throws.
                ScoreText.text = (int.Parse(ScoreText.text) + (microbeDetails.Score / 5)).ToString();
                // Destroy takes effect only after the current update, so the card fields below are
                // still filled on this click.
                Destroy(this.gameObject);
            }
        }
        else
        {
            Bestiary.BestiaryValues[microbeDetails.MicrobeNum] = true;
            if (!inBestiary)
            {
                // SlideUp runs on this object and destroys it itself when the animation ends, so
                // the microbe is not destroyed here.
                StartCoroutine("SlideUp");
                this.gameObject.GetComponent<SpriteRenderer>().sprite = null;
                ScoreText.text = (int.Parse(ScoreText.text) + microbeDetails.Score).ToString();
            }
        }
        DetailsImage.sprite = microbeDetails.MicrobeImage;
        Species.text = microbeDetails.Species;
        Size.text = "Size: " + microbeDetails.Size;
        Host.text = "Host: " + microbeDetails.Host;
        Rarity.text = "Rarity: " + microbeDetails.Rarity;
        Fact.text = "Fact: " + microbeDetails.Fact;
    }
    private IEnumerator SlideUp()
    {
        // Each frame the card moves 10% of the remaining distance. From -370 toward 47, the first
        // frame moves about 41.7 units. This easing is counted in frames, so its speed depends on
        // the frame rate.
        DetailsCard.transform.localPosition = new Vector3(-60, -370, 0);
        float ElapsedT = 0;
        while (ElapsedT < 5)
        {
            DetailsCard.transform.localPosition = Vector3.Lerp(DetailsCard.transform.localPosition, new Vector3(-60, 47, 0), 0.1f);
            ElapsedT += Time.deltaTime;
            yield return null;
        }
        ElapsedT = 0;
        while (ElapsedT < 1)
        {
            DetailsCard.transform.localPosition = Vector3.Lerp(DetailsCard.transform.localPosition, new Vector3(-60, -370, 0), 0.1f);
            ElapsedT += Time.deltaTime;
            yield return null;
        }
        Destroy(this.gameObject);
    }
}
