/*
 * Force model where repulsion weakens as 2k²/d and edge springs pull as 0.6·d²/k.
 */
using NGenerics.DataStructures.General;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;

namespace Com.Sydevan.GET.Business.Graph.DataGraphAlgorithm.SpringLayout
{
	/// <summary>
	/// Summary description for SpringLayFR.
	/// </summary>
	public class SpringLayFR : SpringLay
	{
		public double k = 1;

		public SpringLayFR()
		{
		}

		protected override Vector3D Coulomb_repulsion(Vector3D vsA, Vector3D vsB)
		{
			if(vsA == vsB)
				return new Vector3D(0,0,0);
			Vector3D delta = new Vector3D(vsB,vsA);	
			// The magnitude is 2k² / d, so with k = 1 two nodes 2 apart push each other with 1.
			return ((2 * k*k) / (delta.LengthSquared))  * delta;
		}

		protected override Vector3D Hooke_attraction(Vector3D vsA, Vector3D vsB)
		{
			Vector3D delta = new Vector3D(vsB.X-vsA.X, vsB.Y-vsA.Y, vsB.Z-vsA.Z);
			// At distance 2 with k = 1 the pull is 0.6 * 2 * 2 = 2.4, growing with the square of
			// the distance.
			return ((0.6*delta.Length)/k)*delta; 
		}

		protected override Vector3D Central_attraction(Vector3D vsA, Vector3D central, int nb)
		{
			return Coulomb_repulsion(central,vsA)*nb;
		}
	}
}
