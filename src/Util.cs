/*
 * Sets the active flag on a transform and every descendant below it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class Util
{
    public static void SetActiveRecursively( Transform tfrm, bool active )
    {   
        // Walks depth-first with an explicit stack instead of recursion; children are pushed in
        // order, so they are visited last to first.
        Stack<Transform> s = new Stack<Transform>();
        s.Push(tfrm);
        
        while( s.Count > 0 )
        {
            Transform curTfrm = s.Pop();
            
            curTfrm.gameObject.active = active;
                
            for( int i=0; i<curTfrm.GetChildCount(); i++ )
            {      
                s.Push(curTfrm.GetChild(i));
            }
        }
    }
}
