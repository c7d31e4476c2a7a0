/*
 * Re-skins the game from the serialized theme list whenever the serialized Apply flag is set.
 * Update checks Apply every frame. For each theme marked apply, it copies the theme's ad IDs into
 * the interstitial, banner and video components and its font into the listed Text objects. It also
 * copies the theme's sprites into the UiConfig images, level buttons and coin renderers, copies
 * its animators into CharacterManager, and shows or hides the store. The theme flags and then
 * Apply are cleared, so setting Apply once causes a single pass; if several themes are marked,
 * they are applied in list order and the last one's values remain.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Holds the ad IDs, sprites, font and animators of one theme.
/// </summary>
[Serializable]
public class TemaConfig
{
    public string name;
    public Sprite backgroundSpr;
    public Sprite logo;
    /// <summary>
    /// Marks this theme for the next pass of Tema.Update; it is cleared once the theme is applied.
    /// </summary>
    public bool apply;
    [Header("Configuração das propagandas")]
    public string UNITYID;
    public string BANNERID;
    public string INTERSTITIALID;
    [Header("Configuração dos botões")]
    public Sprite botaoLoja;
    public Sprite botaoPropaganda;
    public Sprite botaoSetaEsquerda;
    public Sprite botaoSetaDireita;
    public Sprite botaoCreditos;
    public Sprite botaoConfirmar;
    public Sprite botaoPause;
    public Sprite botaoReload;
    public Sprite hudMoedas;
    [Header("Botões da seleção de fase")]
    public Sprite botaoAberto;
    public Sprite botaoTrancado;
    [Header("Desativara a loja?")]
    public bool desativarLoja;
    public Sprite coinSprite;
    public Font font;
    [Header("Configuração dos personagens")]
    public List < RuntimeAnimatorController> _animators = new List<RuntimeAnimatorController>();
}


/// <summary>
/// The UI images that a theme re-skins.
/// </summary>
[Serializable]
public class UiConfig
{
    public Image[] background;
    public Image[] logo;
    public Image[] botãoLoja;
    public Image[] botãoPropaganda;
    public Image[] botãoSetaEsquerda;
    public Image[] botãoSetaDireitas;
    public Image[] botãoCreditos;
    public Image[] botãoConfirmar;
    public GameObject Loja;
    public Image botaoReload;
    public Image botaoPause;
    public Image HudMoedas;
}


public class Tema : MonoBehaviour {
    public AdmobMIRETRA_Interstitial interstitial;
    public AdmobMIRETRA banner;
    public Propaganda video;
    public CharacterManager characterManager;

    /// <summary>
    /// Checked every frame; setting it starts one pass over the themes.
    /// </summary>
    [SerializeField]
    bool Apply;
    [SerializeField]
    UiConfig uiConfig;

    [Header("Moedas")]
    public SpriteRenderer[] coins;

    [Header("Configuração dos botões")]
    public Image[] botaoAberto;
    public Image[] botaoTrancado;
    public Text[] trocaDeFonte;
    [SerializeField]
    List<TemaConfig> temas = new List<TemaConfig>();
    // Update is called once per frame

    void Update () {
        if (Apply) {
            for (int j = 0; j < temas.Count;j++)
            {
                if (temas[j].apply)
                {

                    interstitial.InterstitialAdUnitID = temas[j].INTERSTITIALID;
                    banner.BannerAdUnitID = temas[j].BANNERID;
                    video.UnityId = temas[j].UNITYID;

                    for (int h = 0; h < trocaDeFonte.Length; h++)
                    {
                        trocaDeFonte[h].font = temas[j].font;
                    }

                    for (int i = 0; i < uiConfig.background.Length; i++)
                    {
                        uiConfig.background[i].sprite = temas[j].backgroundSpr;
                    }
                    // botaoTrancado is indexed with botaoAberto's length, so it must hold at least
                    // as many images.
                    for (int i = 0; i < botaoAberto.Length; i++)
                    {
                        botaoAberto[i].sprite = temas[j].botaoAberto;
                        botaoTrancado[i].sprite = temas[j].botaoTrancado;
                    }
                    for (int i = 0; i < uiConfig.logo.Length; i++)
                    {
                        uiConfig.logo[i].sprite = temas[j].logo;
                    }
                    for (int i = 0; i < uiConfig.botãoLoja.Length; i++)
                    {
                        uiConfig.botãoLoja[i].sprite = temas[j].botaoLoja;
                    }
                    for (int i = 0; i < uiConfig.botãoPropaganda.Length; i++)
                    {
                        uiConfig.botãoPropaganda[i].sprite = temas[j].botaoPropaganda;
                    }
                    for (int i = 0; i < uiConfig.botãoSetaEsquerda.Length; i++)
                    {
                        uiConfig.botãoSetaEsquerda[i].sprite = temas[j].botaoSetaEsquerda;
                    }
                    for (int i = 0; i < uiConfig.botãoSetaDireitas.Length; i++)
                    {
                        uiConfig.botãoSetaDireitas[i].sprite = temas[j].botaoSetaDireita;
                    }
                    for (int i = 0; i < uiConfig.botãoCreditos.Length; i++)
                    {
                        uiConfig.botãoCreditos[i].sprite = temas[j].botaoCreditos;
                    }
                    for (int i = 0; i < uiConfig.botãoConfirmar.Length; i++)
                    {
                        uiConfig.botãoConfirmar[i].sprite = temas[j].botaoConfirmar;
                    }
                    uiConfig.Loja.SetActive(!temas[j].desativarLoja);
                    // Copies by index, so characterManager._animators needs at least as many slots
                    // as the theme has animators; any extra slots keep their controllers.
                    for(int i = 0; i < temas[j]._animators.Count; i++)
                    {
                        characterManager._animators[i] = temas[j]._animators[i];
                    }
                    for (int i =0; i<coins.Length; i++)
                    {
                        coins[i].sprite = temas[j].coinSprite;
                    }
                    uiConfig.botaoReload.sprite = temas[j].botaoReload;
                    uiConfig.botaoPause.sprite = temas[j].botaoPause;
                    uiConfig.HudMoedas.sprite = temas[j].hudMoedas;
                    temas[j].apply = false;
                }
            }
            // Cleared even when no theme was marked, so the next pass needs Apply set again.
            Apply = false;
        }
    }
}
