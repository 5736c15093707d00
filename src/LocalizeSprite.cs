/*
 * On Start, replaces the Image's sprite with the one set for the current language and can resize
 * the image to that sprite's native size. If the language has no entry, the sprite and size stay
 * as they are.
 */
using System;
using RotaryHeart.Lib.SerializableDictionary;
using UnityEngine;
using UnityEngine.UI;

public class LocalizeSprite : MonoBehaviour
{
    [Serializable]
    public class Language_Sprite_Dict : SerializableDictionaryBase<Strings.Language, Sprite> {}
    public Language_Sprite_Dict sprites;
    
    public bool setNativeSize;
    void Start()
    {
        if (sprites.ContainsKey(Strings.curLang))
        {
            var img = GetComponent<Image>();
            img.sprite = sprites[Strings.curLang];
            if (setNativeSize)
            {
                img.SetNativeSize();
            }
        }
    }
}
