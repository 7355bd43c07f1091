/*
 * Shows and hides a panel through its UI elements, ignoring repeated calls via a flag and playing
 * the fly sound on each real change.
 */
using UnityEngine;

public class PanelControl : MonoBehaviour
{

    public AudioClip flySound;

    private bool _showed;

    public UIElementControl[] elements;

	public void Show()
    {
        if (_showed == false)
        {
            // 如果自己不是开启的，开启
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            // 控制自己
            foreach (var element in elements)
            {
                element.Show();
            }
            _showed = true;
            PlaySound();
        }
	}

    public void Hide()
    {
        if (_showed)
        {
            foreach (var element in elements)
            {
                element.Hide();
            }
            _showed = false;
            PlaySound();
        }
    }

    private void PlaySound()
    {
        // 声音
        if (!audio)
        {
            // Adds a source on first use so the audio property below is not null.
            gameObject.AddComponent<AudioSource>();
        }
        audio.clip = flySound;
        // Stopping first makes a quick repeated toggle restart the clip from the beginning.
        if (audio.isPlaying)
        {
            audio.Stop();
        }
        audio.Play();
    }

    public bool Showed
    {
        get
        {
            // Drops the flag if the object was deactivated elsewhere, so Show works again.
            _showed = _showed && gameObject.activeSelf;
            return _showed;
        }
    }
}
