/*
 * Die-state base for units; it adds no hooks beyond UnitBaseState.
 */
using UnityEngine;

public class UnitDieState : UnitBaseState
{

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }
}
