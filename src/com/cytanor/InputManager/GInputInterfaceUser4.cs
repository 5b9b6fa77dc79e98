using UnityEngine;

namespace com.cytanor.InputManager{
  //
  // com.cytanor.InputManager.GInputInterfaceUser4
  //
  public class GInputInterfaceUser4 : GInputInterfaceBase, GInputInterface
  {
  }
}
