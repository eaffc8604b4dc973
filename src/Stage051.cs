/*
 * Runs a tilt stage in two phases. DetectDirection polls each frame, when not paused, until
 * Input.acceleration.z reaches 0.75. WaitToPass then plays a sound and waits for z to fall back to
 * 0.75 or below. After that it shows the second localized explanation, straightens the mouth image
 * and, if the view is still active, reports a right answer two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Stage051 : BaseStage
{
    public Text m_explanationText;
    public Image m_mouthImage;

    public override void PrepareView()
    {
        IsShowPassAnimation = true;
    }

    public override void StartStage()
    {
        base.StartStage();
        StopCoroutine("DetectDirection");
        StartCoroutine("DetectDirection");
    }

    IEnumerator DetectDirection()
    {
		while (m_view.activeSelf) {
			if(!GM.GameMgr.IsPausing())
			{
	            if(Input.acceleration.z >= 0.75f)
	            {
	                StopCoroutine("DetectDirection");
	                StartCoroutine("WaitToPass");
	                break;
	            }
			}
			yield return new WaitForEndOfFrame();
        }

    }

    IEnumerator WaitToPass()
    {
        Singleton<OGAudioMgr>.Instance.PlaySfx(GameMgr.Audios.BtnClickSFX);
        while(m_view.activeSelf)
        {
            // In the editor this wait ends on its first pass.
            if (!Application.isEditor)
            {
                if (Input.acceleration.z <= 0.75f)
                {
                    break;
                }
            }
            else
            {
                break;
            }

            yield return new WaitForEndOfFrame();
        }
        m_explanationText.text = I2.Loc.ScriptLocalization.Get("Stage051_ExplanationText02");

        m_mouthImage.transform.localRotation = Quaternion.identity;

        yield return new WaitForSeconds(2f);

        if(m_view.activeSelf)
            AnswerRight();
    }
}
