/*
 * One callback receiving a serie string and an int point.
 */
namespace SELTANIA.RChart
{
	using System;
	
	public interface EventListener
	{
		void  userClick(System.String serie, int point);
	}
}
