/// <summary>
/// Singleton that passes a command string to the base handler and returns its result; it adds no
/// commands of its own.
/// </summary>
public class GMInstructionManager : GMInstructionManagerBase
{

	private static readonly GMInstructionManager _inst = new GMInstructionManager();
	public static GMInstructionManager inst
	{
		get
		{
			return _inst;
		}
	}

	private GMInstructionManager()
	{
		
	}

	public override bool GMInstructionHandle (string gmInstruction)
	{
		if (base.GMInstructionHandle (gmInstruction))
			return true;

		return false;	
	}
}
