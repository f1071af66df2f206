// Stand-in for the Boo language runtime (Boo.Lang): only the operator that the game's scripts call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Boo's string + string: the concatenation.</summary>
		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}
	}
}
