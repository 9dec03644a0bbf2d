// The boss helpers (BossParts, BossTarget, BridgeUtil) and CapsuleData stand in the TheEnd namespaces;
// the global code (Boss, the bosses, SeltabexVehicle, MechanicsDisp) names them without a namespace.
global using TheEnd.Boss;
global using TheEnd.Data;
