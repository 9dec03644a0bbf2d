using UnityEngine;

/**
* @brief ステージ情報
*/

public class TourMapStage : MonoBehaviour {
}
