using UnityEngine;

namespace com.cytanor.InputManager{
  //
  // com.cytanor.InputManager.GInputInterfaceUser14
  //
  public class GInputInterfaceUser14 : GInputInterfaceBase, GInputInterface
  {
  }
}
