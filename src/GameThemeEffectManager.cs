/*
 * Shows an effect object for the current game theme and swaps it when the theme changes.
 * ChangeThemeEffect destroys any existing effect, looks up a prefab path for the theme and loads
 * it through a callback that instantiates the prefab at the stage camera. Show and hide messages
 * only toggle the live instance.
 */
using UnityEngine;
using FairyGUI;
using System.Collections.Generic;

public class GameThemeEffectManager : MonoBehaviour
{
    /// <summary>
    /// Only themes listed here get an effect; any other theme leaves no effect after
    /// ChangeThemeEffect runs.
    /// </summary>
    private Dictionary<GameTheme, string> DIC_EFFECT_PATH = new Dictionary<GameTheme, string>() {
        {GameTheme.CHRISTMAS, "Prefabs/FX/snow_FX"  },
    };

    private GameObject _goEffect;

    void Start()
    {
        ChangeThemeEffect();
        AddMessageListeners();
    }

    void OnDestroy()
    {
        RemoveMessageListeners();
    }

    /// <summary>
    /// 切换主题时 切换主题特效
    /// </summary>
    private void ChangeThemeEffect()
    {
        if(_goEffect != null)
        {
            // The old effect is removed at once, before any load finishes, so switching to a theme
            // with no entry ends with no effect.
            Destroy(_goEffect);
        }

        string path;
        if (DIC_EFFECT_PATH.TryGetValue(CharModel.inst.gameTheme, out path))
        {
            AssetManager.LoadPrefab(path, (GameObject effectPrefab, string filePath) =>
            {
                // An effect that a quicker callback made meanwhile is replaced, not left alive.
                if (_goEffect != null)
                {
                    Destroy(_goEffect);
                }
                _goEffect = Instantiate(effectPrefab);
                _goEffect.transform.position = StageCamera.main.transform.position;
                // Layer 5 is Unity's built-in UI layer. The root and every child holding a
                // Renderer are moved there, and 2001 is one above the sortingOrder that InitLobby
                // gives its banner frame.
                _goEffect.layer = 5;
                Renderer[] renderer = _goEffect.GetComponentsInChildren<Renderer>();

                for (int i = 0; i < renderer.Length; i++)
                {
                    renderer[i].gameObject.layer = 5;
                    renderer[i].sortingOrder = 2001;
                }
            });
        }
    }

    private void AddMessageListeners()
    {
        Message.AddListener(MsgType.SHOW_GAME_THEME_EFFECT, OnShowThemeEffect);
        Message.AddListener(MsgType.HIDE_GAME_THEME_EFFECT, OnHideThemeEffect);
        CharModel.inst.AddListener(CharEvent.GAME_THEME_CHANGE, OnGameThemeChange);
    }

    private void RemoveMessageListeners()
    {
        Message.RemoveListener(MsgType.SHOW_GAME_THEME_EFFECT, OnShowThemeEffect);
        Message.RemoveListener(MsgType.HIDE_GAME_THEME_EFFECT, OnHideThemeEffect);
        CharModel.inst.RemoveListener(CharEvent.GAME_THEME_CHANGE, OnGameThemeChange);
    }

    /// <summary>
    /// Toggling keeps the instance alive, so showing it again needs no reload; when no effect
    /// exists, both messages do nothing.
    /// </summary>
    private void OnShowThemeEffect(object obj)
    {
        if (_goEffect != null)
        {
            _goEffect.SetActive(true);
        }
    }

    private void OnHideThemeEffect(object obj)
    {
        if (_goEffect != null)
        {
            _goEffect.SetActive(false);
        }
    }

    private void OnGameThemeChange(object obj)
    {
        ChangeThemeEffect();
    }
}
