/*
 * Serializable data that describes camera-angle changes at 0, 90, 180 and 270 degrees. For each
 * angle it holds objects, colliders, renderers and components to switch on or off when entering
 * and leaving, plus an optional action for each direction, which inAction and outAction run only
 * when it is assigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CamAngleActionSet {
    public CamAngleType type;
    public List<ActionEvent> actions;
}

[Serializable]
public class CamAngle {
    public CamAngleOn camAngle_0;
    public CamAngleOn camAngle_90;
    public CamAngleOn camAngle_180;
    public CamAngleOn camAngle_270;

}

[Serializable]
public class CamAngleOn {
    public enableObjects angle_In_On;
    public enableObjects angle_In_Off;
    public enableObjects angle_Out_On;
    public enableObjects angle_Out_Off;
    public ActionEvent angle_In_action;
    public ActionEvent angle_Out_action;

    public void inAction() {
        if(angle_In_action != null) {
            angle_In_action.action();
        }
    }
    public void outAction() {
        if(angle_Out_action != null) {
            angle_Out_action.action();
        }
    }
}

[Serializable]
public class enableObjects {
    public List<Transform> activeObj;
    public List<Collider> colliderObj;
    public List<MeshCollider> meshColliderObj;
    public List<Renderer> meshRendererObj;
    public List<dispersePixels> disperseObj;
    public List<Behaviour> componentObj;
}
