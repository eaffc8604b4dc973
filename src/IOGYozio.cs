/// <summary>
/// Service contract whose only member is a parameterless Init.
/// </summary>
public interface IOGYozio {

	void Init();

}
