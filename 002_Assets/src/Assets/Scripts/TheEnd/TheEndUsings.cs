// The boss helpers (BossParts, BossTarget, BridgeUtil) stand in the namespace TheEnd.Boss;
// the global code (Boss, the bosses, SeltabexVehicle) names them without a namespace.
global using TheEnd.Boss;
