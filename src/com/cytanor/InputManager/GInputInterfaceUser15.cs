using UnityEngine;

namespace com.cytanor.InputManager{
  //
  // com.cytanor.InputManager.GInputInterfaceUser15
  //
  public class GInputInterfaceUser15 : GInputInterfaceBase, GInputInterface
  {
  }
}
