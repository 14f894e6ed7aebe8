/*
 * Evaluates quadratic and cubic Bezier curves in 2D at parameter mu, writing out the Bernstein
 * weights separately for x and y.
 */
using UnityEngine;

public class BezierCurve {	
	public Vector2 ComputeBezier3(Vector2 p1, Vector2 p2, Vector2 p3, float mu) {
		float mum1, mum12;
		
		float mu2 = mu * mu;
		mum1 = 1 - mu;
		mum12 = mum1 * mum1;
		
		Vector2 p;	  	
		p.x = p1.x * mum12 + 2 * p2.x * mum1 * mu + p3.x * mu2;
    	p.y = p1.y * mum12 + 2 * p2.y * mum1 * mu + p3.y * mu2;    
		
		return p;
	}
	
	public Vector2 ComputeBezier4(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, float mu) {
		float mum1 = 1 - mu;
		float mum12 = mum1 * mum1;
		float mum13 = mum12 * mum1;
		        
		float mu2 = mu * mu;
		float mu3 = mu2 * mu;
		
		Vector2 p;
		float ct14, ct23;
		// At mu = 0.5 the four weights are 0.125, 0.375, 0.375 and 0.125, summing to 1 like the
		// weights for any mu.
		ct14 = 3 * mu * mum12; 	ct23 = 3 * mu2 * mum1; 
		p.x = mum13 * p1.x + ct14 * p2.x + ct23 * p3.x + mu3 * p4.x;
    	p.y = mum13 * p1.y + ct14 * p2.y + ct23 * p3.y + mu3 * p4.y;
		return p;
		
	}	
}
