using UnityEngine;

namespace com.cytanor.InputManager{
  //
  // com.cytanor.InputManager.GInputInterfaceUser7
  //
  public class GInputInterfaceUser7 : GInputInterfaceBase, GInputInterface
  {
  }
}
