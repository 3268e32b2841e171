/*
 * Reports each collider tagged Player or Enemy that enters this trigger to GameManager as having
 * arrived at the finish.
 */
using UnityEngine;

public class Finish : MonoBehaviour {
    void OnTriggerEnter(Collider other) {
        Debug.Log("终点："+other);
        if (other.tag == "Player") {
            GameManager.instance.PlayerArrived(other.gameObject);
        } else if (other.tag == "Enemy") {
            GameManager.instance.PlayerArrived(other.gameObject);
        }
    }
}
