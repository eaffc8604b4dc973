/// <summary>
/// Upgrade service contract whose only member is a logging switch.
/// </summary>
public interface IOGUpgrade {
	bool LogEnabled { get; set; }
}
