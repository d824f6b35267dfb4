/*
 * Rule panel that Awake publishes as Instance; Start wires its close button to hide it, and
 * IsShowThisPanel toggles its visibility.
 */
using UnityEngine;

namespace UIFrame.ZeroLottery
{
    public class RulePanel : MonoBehaviour
    {
        public static RulePanel Instance;

        private void Awake()
        {
            
            Instance = this;
     
        }


        private void Start()
        {
            // Requires a direct child named CloseBtn that carries a Button.
            transform.Find ("CloseBtn").GetComponent <UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
           
                IsShowThisPanel(false);
            });
        }

        public void IsShowThisPanel(bool isshow)
        {
            if (isshow)
            {
                transform.ShowCanvasGroup();
            }
            else
            {
                transform.HideCanvasGroup();
            }
        }


    }
}
