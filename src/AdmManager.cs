/*
 * Singleton with empty setup methods; its nested class carries three integer ad fields.
 */
using UnityEngine;
public class AdmManager: Util.Singleton<AdmManager>
{
    protected override void Init()
    {
    }

    public void initAdm()
    {
        
    }
    public class AdmAdInfo
    {
        public int m_adVal;
        public int m_adTp;
        public int m_adPara;
    }
}
