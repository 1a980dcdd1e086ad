using UnityEngine;

public interface Item
{
    string getTag();
    Transform getTransform();
}
