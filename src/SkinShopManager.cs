/*
 * A skin shop carousel. Awake loads each asset under Resources/Skins into skinList and shows the
 * saved selection. SelectSkin fills three holders with the previous, current and next skins, and
 * hides a side holder at either end of the list. ChangeSkin steps the selection. Only when the new
 * skin is unlocked does it equip the skin on the preview character, tint the glow sprites and save
 * the choice.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinShopManager : MonoBehaviour {

    [SerializeField] List<CharacterInfo> skinList = new List<CharacterInfo>();
    [SerializeField] UISkinHolder[] skinHolders;
    public SpriteRenderer[] characterGlow;

    [Header("Sounds")]
    public AudioClip swipe;

    CharacterSkin character;
    int selected;
    Animator anim;
    AudioSource audioSource;
    private void Awake() {
        audioSource = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
        character = FindObjectOfType<CharacterSkin>();
        character.Init();
        Object[] infos = Resources.LoadAll("Skins");
        for (int i = 0; i < infos.Length; i++) {
            // Each loaded object is cast to CharacterInfo, so the folder may hold only those.
            skinList.Add((CharacterInfo)infos[i]);
        }

        selected = PlayerPrefs.GetInt("selectedSkin", 0);
        SelectSkin(selected);
        for (int i = 0; i < characterGlow.Length; i++) {
            Color tempColor = skinList[selected].skinMaterial.GetColor("_ColorHigh");
            // The glow uses the skin's _ColorHigh colour at 30% alpha.
            tempColor.a = 0.3f;
            characterGlow[i].color = tempColor;
        }
    }

    public void SelectSkin(int id) {
        anim.SetTrigger("Swipe");
        audioSource.PlayOneShot(swipe);
        // With 4 skins, id 0 hides the left holder and id 3 hides the right one.
        if (id > 0) {
            skinHolders[0].gameObject.SetActive(true);
            skinHolders[0].SetSkin(skinList[id - 1]);
        } else {
            skinHolders[0].gameObject.SetActive(false);
        }

        skinHolders[1].SetSkin(skinList[id]);

        if (id < skinList.Count - 1) {
            skinHolders[2].gameObject.SetActive(true);
            skinHolders[2].SetSkin(skinList[id+1]);
        } else {
            skinHolders[2].gameObject.SetActive(false);
        }
    }

    public void ChangeSkin(int amount)
    {
        // Steps that leave the list are ignored; for example, -1 from index 0 does nothing.
        if (selected + amount < 0 || selected + amount > skinList.Count - 1) {
            return;
        }
        selected += amount;
        SelectSkin(selected);

        // A locked skin is shown but not equipped or saved. A skin counts as unlocked when its
        // name plus "State" pref is non-zero or it is pre-unlocked.
        if ((PlayerPrefs.GetInt(skinList[selected].name + "State", 0) == 0 && !skinList[selected].isPreUnlocked)) {
            return;
        }
        
        PlayerPrefs.SetString("Skin Selected", skinList[selected].name);
        character.SetUp(skinList[selected]);
        for (int i = 0; i < characterGlow.Length; i++) {
            Color tempColor = skinList[selected].skinMaterial.GetColor("_ColorHigh");
            tempColor.a = 0.3f;
            characterGlow[i].color = tempColor;
        }
        // selected can browse onto locked skins while the saved index stays on the last unlocked
        // one.
        PlayerPrefs.SetInt("selectedSkin", selected);
    }

}
