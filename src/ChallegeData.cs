using UnityEngine;

/// <summary>
/// Component holding inspector-assigned UI references for one challenge entry: name label, state
/// images, go button, coming-soon object.
/// </summary>
public class ChallegeData : MonoBehaviour
{
    public SpriteText CName;
    public UIButton ImgNew;
    public UIButton ImgLock;
    public UIButton[] Img;
    public UIButton BtnGo;
    public GameObject ComingSoon;
    public TextHandler textHandler;

}
