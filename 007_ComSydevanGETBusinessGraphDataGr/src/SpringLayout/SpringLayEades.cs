/*
 * Force model where repulsion falls off with the square of the distance and each edge spring pulls
 * linearly with stiffness k.
 */
using System;

using NGenerics.DataStructures.General;
using Com.Sydevan.GET.BusinessLayer.GraphStructure;

namespace Com.Sydevan.GET.Business.Graph.DataGraphAlgorithm.SpringLayout
{
	/// <summary>
	/// Summary description for SpringLayEades.
	/// </summary>
	public class SpringLayEades : SpringLay
	{
		public double Coef = 0.8;
		public double k = 20;

		public SpringLayEades()
		{
		}

		protected override Vector3D Coulomb_repulsion(Vector3D vsA, Vector3D vsB)
		{
			if(vsA == vsB)
				return new Vector3D(0,0,0);
			Vector3D delta = new Vector3D(vsB,vsA);			
			// Dividing delta by its length cubed leaves a magnitude of Coef / d²: at distance 2
			// that is 0.8 / 4 = 0.2.
			return delta * (Coef/(Math.Pow(delta.LengthSquared,1.5)));
		}

		protected override Vector3D Hooke_attraction(Vector3D vsA, Vector3D vsB)
		{
			return new Vector3D(
				k * (vsB.X - vsA.X),
				k * (vsB.Y - vsA.Y),
				k * (vsB.Z - vsA.Z)
				);
		}

		protected override Vector3D Central_attraction(Vector3D vsA, Vector3D central, int nb)
		{
			return Coulomb_repulsion(central,vsA);
		}
	}
}
