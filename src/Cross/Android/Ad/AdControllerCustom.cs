/*
 * Gates an ad controller on Status being set: each override forwards to the base only when
 * JudgeStage holds and otherwise does nothing.
 */
using UnityEngine;

namespace Cross.Android.Ad
{
    public class AdControllerCustom : AdController
    {
        protected bool JudgeStage { get { return Status != null; } }

        public override void Play()
        {
            if(JudgeStage) base.Play();
        }

        /// <summary>
        /// When JudgeStage is false the base is skipped, so none of the result callbacks run.
        /// </summary>
        public override void Play(bool load, bool show, System.Action<bool> judgeResult, System.Action<bool> loadResult, System.Action<bool> showResult, System.Action<bool> closeResult, System.Action<bool> @finally)
        {
            if(JudgeStage) base.Play(load, show, judgeResult, loadResult, showResult, closeResult, @finally);
        }

        protected override void OnEnable()
        {
            if(JudgeStage) base.OnEnable();
        }
    }
}
