/*
 * Thin singleton over Unity's scene loading with a scene tag that Init sets to zero. The class
 * name shadows UnityEngine.SceneManagement.SceneManager, so the calls below need the full name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManager : Util.Singleton<SceneManager>
{

    #region ---场景滚动参数相关信息---

    private int m_SceneTag;
    public int SceneTag
    {
        get { return m_SceneTag; }
    }
    #endregion

    protected override void Init()
    {
        m_SceneTag = 0;
    }

    #region --加载--
    public AsyncOperation LoadSceneAsync(string sceneName)
    {
        // Returns the AsyncOperation so callers can track progress or wait on completion.
        return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
    }

    public void LoadScene(string sceneName)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
    }
    #endregion

}
