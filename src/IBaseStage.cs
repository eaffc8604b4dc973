/*
 * Contract for a game stage: prepare its view, start it, and react to right or wrong answers.
 */
using UnityEngine;

public interface IBaseStage {

	void PrepareView();
	void StartStage();

	void AnswerRight();
	void AnswerWrong();
	/// <summary>
	/// Wrong-answer overload that also takes the position of the image the answer concerns.
	/// </summary>
	void AnswerWrong(Vector2 imgPos);

}
