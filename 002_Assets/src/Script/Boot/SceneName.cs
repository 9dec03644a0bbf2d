// The game's scenes; each name is a Unity scene's name (ToString() is passed to the scene loader).
public enum SceneName
{
	SceneBoot,
	SceneSplash,
	SceneTitle,
	SceneTourMap,
	SceneMainGame,
	SceneShop,
	SceneGatya,
	SceneGrandprixMenu,
	SceneCollabo,
	SceneCollaboMap,
	SceneConfig,
	SceneDebugBoot
}
