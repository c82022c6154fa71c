/*
 * Contract for objects that expose an Update method to be called.
 */
using UnityEngine;

public interface IUpdateable
{
    void Update();
}
