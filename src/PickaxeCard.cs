/*
 * Copies a pickaxe card's control fields onto its UI parts and switches between its obtained and
 * not-obtained views each frame, depending on its saved count.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PickaxeCard : MonoBehaviour
{
    [Header("Reff")]
    public PrefToProgressBar ptpb;
    public PrefToText ptt;
    public TMP_Text BpNeededText;
    public TMP_Text BpNeededTextWhite;
    public TMP_Text Name;
    public Image PictureFrame;
    public Image img;
    public PreffSet ps;
    public GameObject ShowWhenObtained;
    public GameObject HideWhenObtained;


    [Header("Controll")]
    public string _name;
    public int pickId;
    public bool isFree;
    public Sprite Picture;
    public Color PictureFrameColor;
    public int BpNeeded;
    public float PictureRotation;
    public string preffName;
    /// <summary>
    /// Ticking this in the inspector makes the next gizmo draw push the control fields onto the
    /// referenced components; it then clears itself.
    /// </summary>
    public bool apply;
    private void OnDrawGizmos()
    {
        if (apply == true)
        {
            Name.text = _name;
            
            
            ps.value = pickId;

            // The set is conditional unless the card is free, and its first condition is preffName
            // with BpNeeded as the value.
            ps.conditional = !isFree;
            ps.conditionPreffName[0] = preffName;
            ps.conditionValue[0] = BpNeeded;

            ptpb.preffName = preffName;
            ptpb.maxPreff = BpNeeded;

            ptt.pref = preffName;

            BpNeededText.text = BpNeeded.ToString();
            BpNeededTextWhite.text = BpNeeded.ToString();

            PictureFrame.color = PictureFrameColor;
            img.sprite = Picture;
            img.rectTransform.rotation = Quaternion.Euler(new Vector3(0, 0, PictureRotation));

            apply = false;
        }
    }
    void Update()
    {
        // Exactly one of the two objects is active: a card counts as obtained once its saved count
        // reaches BpNeeded, so 5 of 5 shows ShowWhenObtained.
        ShowWhenObtained.SetActive(PlayerPrefs.GetInt(preffName) >= BpNeeded);
        HideWhenObtained.SetActive(PlayerPrefs.GetInt(preffName) < BpNeeded);
    }
}
