// Stand-in for Prime31's plugin error (P31Error), as the Facebook listener (FBManager) receives it.
namespace Prime31
{
	public class P31Error
	{
		public string message;

		public P31Error(string message)
		{
			this.message = message;
		}

		public override string ToString()
		{
			return message;
		}
	}
}
