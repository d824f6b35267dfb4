/*
 * Unity component storing loaded and shown flags behind read-write properties.
 */
using UnityEngine;


public class AdModels : MonoBehaviour
{
    bool m_IsLoad;
    bool m_IsShow;
    public bool IsLoad { get => m_IsLoad; set => m_IsLoad = value; }
    public bool IsShow { get => m_IsShow; set => m_IsShow = value; }
}
