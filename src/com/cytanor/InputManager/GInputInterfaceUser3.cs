using UnityEngine;

namespace com.cytanor.InputManager{
  //
  // com.cytanor.InputManager.GInputInterfaceUser3
  //
  public class GInputInterfaceUser3 : GInputInterfaceBase, GInputInterface
  {
  }
}
