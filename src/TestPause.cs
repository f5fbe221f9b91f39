/*
 * At Start, logs the result of Formula.Compute for a fixed bracketed expression.
 */
using UnityEngine;

public class TestPause : MonoBehaviour {
    public void Start()
    {
        string formula = "( 1 + ( ( 55 - 5.0 ) / ( 4 + 1 ) ) )";
		Debug.Log(Formula.Compute(formula));
    }
}
