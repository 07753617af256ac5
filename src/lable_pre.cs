/*
 * Sets the text of the UILabel on this object, either from the string table by id or from LabTest
 * when LabStrId is -1. It also runs in edit mode, so Start refreshes the label in the editor.
 */
using UnityEngine;
using NetManager;

    [ExecuteInEditMode]
    public class Lable_pre : ViewBase
    {
        UILabel m_lab;
        public void F_SetLabId(int StrId)
        {
            safeUseDB();
            LabStrId = StrId;
            ShowLabStr();
        }

        /// <summary>
        /// Before Start has found the label, SetPatchText changes nothing, but LabTest is kept and
        /// Start shows it.
        /// </summary>
        public void F_SetLabStr(string str)
        {
            LabStrId = -1;
            LabTest = str;
            SetPatchText();
        }

        void Start()
        {
            safeUseDB();
            m_lab = GetComponent<UILabel>();
            ShowLabStr();
        }

        void Update()
        {
        }

        private void ShowLabStr()
        {
            if (LabStrId !=-1)
            {
                // While the string config is null, the label keeps its current text.
                if (m_ControlMgr.m_DBMgr.m_StringConfig != null)
                {
                    LabTest = m_ControlMgr.m_DBMgr.F_GetStrById(LabStrId);
                    SetPatchText();
                }
            }
            else
            {
                SetPatchText();
            }
        }

        private void SetPatchText()
        {
            if (m_lab)
            {
                m_lab.text = LabTest;
            }
        }

        public string LabTest = string.Empty;
        public int LabStrId = -1;
    }
