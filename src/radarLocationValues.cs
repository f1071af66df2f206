/// <summary>
/// Where Radar places itself on the screen; custom uses its mapCenterCustom.
/// </summary>
public enum radarLocationValues {
	topLeft, topCenter, topRight, middleLeft, middleCenter, middleRight, bottomLeft, bottomCenter, bottomRight, custom
}
