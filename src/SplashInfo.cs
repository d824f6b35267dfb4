/// <summary>
/// Fields read from Splash.Get's JSON response. paramValue goes into PlayerPrefs.
/// </summary>
public class SplashInfo
{
    public string id;
    public string paramName;
    public string paramValue;
    public string remark;
}
