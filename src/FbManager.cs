/*
 * Singleton with empty setup methods; its nested class carries three integer ad fields.
 */
using UnityEngine;
public class FbManager : Util.Singleton<FbManager>{
    protected override void Init() {
    }
    public void initFb() {
       
    }
    public class AdmAdInfo
    {
        public int m_adVal;
        public int m_adTp;
        public int m_adPara;
    }
}
