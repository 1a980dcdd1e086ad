/*
 * Declares an action component with no members of its own, so it acts exactly as its ActionEvent
 * base.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/Check/ActionGoogleLogin")]
public class ActionGoogleLogin : ActionEvent {
}
