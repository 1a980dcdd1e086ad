/*
 * Treats the Escape key as a back action. If any listed next BackButtonManager is active and
 * enabled, this one yields, so only the innermost open layer responds; otherwise it plays a button
 * sound, runs its optional action and deactivates the listed objects.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Solid/BackBtnManager")]
public class BackButtonManager : MonoBehaviour {
    [SerializeField] private ActionEvent action = null;
    [SerializeField] private List<BackButtonManager> nextBtns = new List<BackButtonManager>();
    [SerializeField] private List<GameObject > backUnActives = new List<GameObject>();

    private void Update() {
        if (Input.GetKeyDown( KeyCode.Escape)) {
            foreach (BackButtonManager btn in nextBtns) {
                if(btn != null && btn.isActiveAndEnabled) {
                    return;
                }
            }

            UISceneManager.instens.btnSoundCall();
            
            if( action != null) {
                action.action();
            }

            for (int i = 0; i < backUnActives.Count; i++) {
                backUnActives[i].SetActive(false);
            }
        }
    }
}
