/*
 * Computes a launch position and direction from a ConfirmPosDir row, the caster's position and
 * facing, and the target position. GetInfo anchors a configured offset at the caster or the target
 * and turns it by the yaw of the caster's facing or of the caster-to-target line. It then builds
 * the direction from the chosen vector, with elevation and yaw offsets applied. GetLocationInfo
 * wraps this in a new instance.
 */
using System;
using config.common;
using Cool.CoolMath;
using config.function;
namespace Cool 
{
    /// <summary>
    /// 发射点转换器，主要用于发射点类技能。
    /// 将配置表中的数据独立，剥离各自的职责，避免出错，增加可读性
    /// 将排发射点和转方向进行统一处理，避免出现职责重复的接口。
    /// 避免毫无必要的对象创建。
    /// 现阶段只支持简单的配置（立即释放的技能）
    /// 对于持续性技能等其他需求，配置的预处理接口简单地返回“不支持或不存在”
    /// </summary>
    public class LocationTrans
    {
        public bool valid = false;//表示是否解析成功
        public CoolMath.Vector3 pos = new CoolMath.Vector3();
        public CoolMath.Vector3 dir = new CoolMath.Vector3();

        public LocationTrans()
        { 
        }
        //不管怎样一定要初始化说，否则调用者总会出现lvalue问题。
        public void GetInfo(ConfirmPosDir confirmPosDir, CoolMath.Vector3 srcPos, CoolMath.Vector3 srcDir, CoolMath.Vector3 tgtPos)
        { 
            // valid starts true, and each unsupported case clears it and returns. pos and dir may
            // then hold values from an earlier call or from a partly finished one.
            valid = true;
            if (confirmPosDir == null)
            {
                valid = false;
                return;   
            }
            float deltaRot = 0;
            // Not normalized here; it is zero when the target and the caster coincide.
            CoolMath.Vector3 cast2Tgt = tgtPos - (srcPos);
            Position relativePos = confirmPosDir.relativeEntityPos;
            CoolMath.Vector3 basepos = new CoolMath.Vector3(relativePos.x,relativePos.y,relativePos.z);
            switch (confirmPosDir.basePositionType)
            {
                case ActionTargetType.E_CASTER:
                    {
                        // The offset is added in world axes and then rotated around the caster's x
                        // and z by the signed angle from forward to srcDir, so it turns with the
                        // caster's facing.
                        pos = srcPos + basepos;//不考虑技能释放者的方向
                        deltaRot = CoolMath.Vector3.forward.AngleSigned(srcDir);
                        pos = pos.RotateY(srcPos.x,srcPos.z,deltaRot);
                    }
                    break;   
                case ActionTargetType.E_TARGET:
                    {
                        // Same scheme around the target, using the caster-to-target angle instead
                        // of the caster's facing.
                        pos = tgtPos + basepos;//考虑技能释放者的方向
                        deltaRot = CoolMath.Vector3.forward.AngleSigned(cast2Tgt);
                        pos = pos.RotateY(tgtPos.x, tgtPos.z, deltaRot);
                    }
                    break;
                default:
                    {
                        valid = false;
                        return;
                    }
            }

            switch (confirmPosDir.dirType)
            { 
                case DirType.CASTERDIR:
                    dir = srcDir;
                    break;
                case DirType.CASTERTOTARGETDIR:
                    dir = cast2Tgt;
                    break;
                default:
                    {
                        valid = false;
                        return;
                    }
            }


            // Rotating dir back to forward, tilting it about X by elevationAngle and rotating it
            // out again applies the tilt about the direction's own sideways axis. offsetAngles is
            // added to the final yaw.
            dir.Normalize();
            deltaRot = CoolMath.Vector3.forward.AngleSigned(dir);
            dir = dir.RotateY(0, 0, -deltaRot);
            dir = dir.RotateX(0, 0, -confirmPosDir.elevationAngle);
            dir = dir.RotateY(0, 0, deltaRot + confirmPosDir.offsetAngles);

        }

        /// <summary>
        /// Always returns a new object, never null, so callers must check valid.
        /// </summary>
        public static LocationTrans GetLocationInfo(ConfirmPosDir confirmPosDir,CoolMath.Vector3 srcPos,CoolMath.Vector3 srcDir,CoolMath.Vector3 tgtPos)
        {
            LocationTrans locationTrans = new LocationTrans();
            locationTrans.valid = true;
            if (confirmPosDir == null)
            {
                locationTrans.valid = false;
                return locationTrans;
            }
            locationTrans.GetInfo(confirmPosDir,srcPos,srcDir,tgtPos);
            return locationTrans;
        }
    }
}
