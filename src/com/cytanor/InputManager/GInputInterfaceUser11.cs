using UnityEngine;

namespace com.cytanor.InputManager{
  //
  // com.cytanor.InputManager.GInputInterfaceUser11
  //
  public class GInputInterfaceUser11 : GInputInterfaceBase, GInputInterface
  {
  }
}
