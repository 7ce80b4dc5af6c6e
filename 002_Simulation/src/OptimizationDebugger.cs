/*
 * Declares a MonoBehaviour with no fields or methods, so attaching it does nothing.
 */
using UnityEngine;

public sealed class OptimizationDebugger : MonoBehaviour
{
}
