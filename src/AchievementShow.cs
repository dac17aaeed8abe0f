/*
 * Queues short text messages and shows them one at a time on a TextMesh, each for
 * CONST.showAchievementTime seconds. The static Show enqueues through the single instance
 * registered in Awake, turns its renderer back on and lifts the panel to y 0.12. Update counts the
 * timer down and slides the panel to 0.098 over the first 30% of each display. When the timer runs
 * out it shows the next queued message, or hides the renderer if none is left.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementShow : MonoBehaviour
{
    private Queue<string> _queue = new Queue<string>();

    public GameObject icon;
    public TextMesh text;

    private float _time;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; while it is null, the static Show drops messages
    /// without error.
    /// </summary>
    private static AchievementShow _this = null;

    public void Awake()
    {
        _this = this;
    }

    public void OnDestroy()
    {
        _this = null;
    }

    public void Update()
    {
        if (_time <= 0)
        {
            if (_queue.Count > 0)
            {
                _this.text.text = _queue.Dequeue();
                _time = CONST.showAchievementTime;

                // Each new message restarts the slide-in from the raised position.
                Vector3 tmpVector = transform.localPosition;
                tmpVector.y = 0.12f;
                transform.localPosition = tmpVector;
            }
            else
            {
                // Only the renderer is hidden and the object ends up active, so Update keeps
                // running and picks up later messages.
                gameObject.SetActive(false);
                renderer.enabled = false;
                gameObject.SetActive(true);
            }
        }
        else
        {
            _time -= Time.deltaTime;

            // A message starting with '!' never falls below 30% of the display time while the
            // queue is empty, so it stays on screen until another message is queued.
            if (_this.text.text[0] == '!' && _queue.Count <= 0)
            {
                _time = Mathf.Max(_time, CONST.showAchievementTime * 0.3f);
            }

            Vector3 tmpVector = transform.localPosition;
            if (_time > CONST.showAchievementTime * 0.7f)
            {
                // With T = showAchievementTime: at _time = T, tmpFloat = 1 and y = 0.12; at 0.85T,
                // tmpFloat = 0.5 and y = 0.109; at 0.7T or less, y stays at 0.098.
                float tmpFloat = (_time - CONST.showAchievementTime * 0.7f) / (CONST.showAchievementTime * 0.3f);
                tmpVector.y = 0.098f * (1 - tmpFloat) + tmpFloat * 0.12f;
            }
            else
            {
                tmpVector.y = 0.098f;
            }
            transform.localPosition = tmpVector;
        }
    }
    
    public void Show(string text)
    {
        switch (text)
        {
            case "#1": break;
            case "#2": break;
            case "#3": break;
        }

        Show(0, text);
    }

    public static void Show(int iconID, string text)
    {
        if (!_this) return;
        // Spaces are replaced with underscores before the text is queued.
        _this._queue.Enqueue(text.Replace(" ","_"));
        _this.gameObject.SetActive(true);
        _this.renderer.enabled = true;

        Vector3 tmpVector = _this.transform.localPosition;
        tmpVector.y = 0.12f;
        _this.transform.localPosition = tmpVector;
    }
}
