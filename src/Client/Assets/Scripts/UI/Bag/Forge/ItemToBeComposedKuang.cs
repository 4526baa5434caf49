/*
 * Holds one material's image and the count it can compose.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemToBeComposedKuang : MonoBehaviour
{
    //待合成材料图片
    public Image ImageItemToBeComposed;
    //该材料可供合成数量
    public Text TextGetNumbers;

}
