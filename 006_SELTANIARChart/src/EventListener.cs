namespace SELTANIA.RChart
{
	/// <summary>
	/// Reaction to Chart events.
	/// </summary>
	public interface EventListener
	{
		/// <summary>
		/// This method returns information about mouse actions.
		/// </summary>
		/// <param name="serie">Serie on mouse clicked coordenete.</param>
		/// <param name="point">Value on mouse clicked coordenete.</param>
		void userClick(string serie,int point);
	}
}
